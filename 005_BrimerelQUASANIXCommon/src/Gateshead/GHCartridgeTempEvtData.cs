using System;
using Brimerel.QUASANIX.Common;
using System.Runtime.Serialization;


namespace Brimerel.QUASANIX.Common.Gateshead
{
    /// <summary>
    /// This class represents the data passed to the cartride calibration and optimization view
    /// </summary>
    [Serializable]
    [DataContract]
    public class GHCartridgeTempEvtData : Brimerel.QUASANIX.Common.EvtData.QUASANIXEventData
    {
        #region Properties

        /// <summary>
        /// Temperature is a double here, while the card status classes hold temperature as a float.
        /// </summary>
        [DataMember]
        public double Temperature { get; set; }

        /// <summary>
        /// Names which card the temperature reading belongs to.
        /// </summary>
        [DataMember]
        public GatesheadCardLocation Location { get; set; }

        #endregion // End of Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GHCartridgeTempEvtData" /> class .
        /// </summary>
        public GHCartridgeTempEvtData()
        {
        }

        #endregion // End of Constructors
    }
}
