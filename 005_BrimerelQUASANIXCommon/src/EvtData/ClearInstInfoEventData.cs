namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Runtime.Serialization;

    /// <summary>The clear inst info event data.</summary>
    [Serializable]
    [DataContract]
    public class ClearInstInfoEventData : QUASANIXEventData
    {
        /// <summary>Gets or sets a value indicating whether completed.</summary>
        [DataMember]
        public bool Completed { get; set; }
    }
}
