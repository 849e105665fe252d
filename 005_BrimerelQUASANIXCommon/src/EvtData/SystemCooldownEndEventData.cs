namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Runtime.Serialization;

    /// <summary>The system cooldown end event data.</summary>
    [Serializable]
    [DataContract]
    public class SystemCooldownEndEventData : QUASANIXEventData
    {
        /// <summary>Gets or sets the result.</summary>
        [DataMember]
        public SystemCooldownResult Result { get; set; }

        /// <summary>Gets or sets the error code</summary>
        [DataMember]
        public ushort ErrorCode { get; set; }
    }
}
