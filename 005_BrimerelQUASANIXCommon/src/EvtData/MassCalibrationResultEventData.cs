namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>
    /// The Mass Calibration Result Event Data Class.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MassCalibrationResultEventData : QUASANIXEventData
    {
        /// <summary>
        /// The mass calibration extended data.
        /// </summary>
        [DataMember]
        public ExtendedData MassCalibrationExtendedData;
    }
}
