using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.SystemData;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Acquisition parameters sent with a start request.
    /// </summary>
    public partial class AcquisitionSettingsCmdData : QUASANIXCommandData
    {
        #region -=-=-=-=-=-=- DATA MEMBER PROPERTIES -=-=-=-=-=-=-

        /// <summary>
        /// Get/Set the RFQ Fill Time in uSec for the RFQ device.
        /// </summary>
        [DataMember]
        public Double RfqFillTime { get; set; }

        #region -FAIMS-

        /// <summary>
        /// Get/Set the FAIMS CV value
        /// </summary>
        [DataMember]
        public Double FaimsCV { get; set; }

        /// <summary>
        /// Get/Set the FAIMS CV StepSize value
        /// </summary>
        [DataMember]
        public double FaimsStepSize { get; set; }

        /// <summary>
        /// Get/Set the FAIMS CV number of scans value
        /// </summary>
        [DataMember]
        public int FaimsNumOfScans { get; set; }

        /// <summary>
        /// Get/Set the FAIMS CV Ramp Duration
        /// </summary>
        [DataMember]
        public double FaimsRampDuration { get; set; }
        #endregion

        /// <summary>
        /// Get/Set the scan event list.
        /// </summary>
        [DataMember]
        public ScanEvent[] ScanEvents { get; set; }

        #endregion

        #region -=-=-=-=-=-=- CONCRETE CONSTRUCTORS -=-=-=-=-=-=-

        /// <summary>
        /// Constructs an instance of the Console Command Data
        /// </summary>
        public AcquisitionSettingsCmdData()
        {
            // Nothing to init
        }

        #endregion
    }
}
