using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// The event for sysinfo changes
    /// </summary>
    [DataContract]
    [Serializable]
    public class SysInfoChangedEventData : QUASANIXEventData
    {
        /// <summary>
        /// The json data of QuasanixAcquisitionSysInfo object
        /// </summary>
        [DataMember]
        public byte[] SysInfoData { get; private set; }

        /// <summary>
        /// Stores the caller's array reference; later changes to that array show up in this event.
        /// </summary>
        public SysInfoChangedEventData(byte[] data)
        {
            SysInfoData = data;
        }
    }
}
