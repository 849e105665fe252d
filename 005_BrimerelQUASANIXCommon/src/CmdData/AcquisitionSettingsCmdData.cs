using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Settings for an acquisition run. Whether it runs for a number of scans or a number of
    /// minutes depends on StartMode and AcquisitionMode.
    /// </summary>
    [Serializable]
    [DataContract]
    public partial class AcquisitionSettingsCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the mode to be used.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        [DataMember]
        public eAcquisitionMode AcquisitionMode { get; set; }

        /// <summary>
        /// Gets or sets the name of the raw file.
        /// </summary>
        /// <value>
        /// The name of the raw file.
        /// </value>
        [DataMember]
        public string RawFileName { get; set; }

        /// <summary>
        /// Gets or sets the name of the compound.
        /// </summary>
        /// <value>
        /// The name of the compound.
        /// </value>
        [DataMember]
        public string CompoundName { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the name of the method file.
        /// </summary>
        /// <value>
        /// The name of the method file.
        /// </value>
        [DataMember]
        public string MethodFileName { get; set; }

        /// <summary>
        /// Gets or sets the start mode.
        /// </summary>
        /// <value>
        /// The start mode.
        /// </value>
        [DataMember]
        public eStartMode StartMode { get; set; }

        /// <summary>
        /// Gets or sets the number of scans.
        /// </summary>
        /// <value>
        /// The number of scans.
        /// </value>
        [DataMember]
        public int NumberOfScans { get; set; }

        /// <summary>
        /// Gets or sets the number of minutes.
        /// </summary>
        /// <value>
        /// The number of minutes.
        /// </value>
        [DataMember]
        public double NumberOfMinutes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [on standby when finished].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [on standby when finished]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool OnStandbyWhenFinished { get; set; }


        /// <summary>
        /// Gets or sets the start cv.
        /// </summary>
        /// <value>
        /// The start cv.
        /// </value>
        [DataMember]
        public double StartCV { get; set; }

        /// <summary>
        /// Gets or sets the stop cv.
        /// </summary>
        /// <value>
        /// The stop cv.
        /// </value>
        [DataMember]
        public double StopCV { get; set; }

        /// <summary>
        /// Gets or sets the step cv.
        /// </summary>
        /// <value>
        /// The step cv.
        /// </value>
        [DataMember]
        public double StepCV { get; set; }

        /// <summary>
        /// Gets or sets the scan average.
        /// </summary>
        /// <value>
        /// The scan average.
        /// </value>
        [DataMember]
        public double ScanAverage { get; set; }
    }
}
