using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Event Data for database errors
    /// </summary>
    [Serializable]
    [DataContract]
    public class DBErrorEventData : QUASANIXEventData
    {
        /// <summary>
        /// Holds the message text only; no error code is carried with it.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
