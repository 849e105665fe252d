namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The bootup started event data.</summary>
    [Serializable]
    [DataContract]
    public class InstrumentBootupEventData : QUASANIXEventData
    {
        /// <summary>Gets or sets a value indicating whether BootupStarted.</summary>
        [DataMember]
        public bool BootupStarted { get; set; }

        /// <summary>Gets or sets a value indicating whether BootupFinished.</summary>
        [DataMember]
        public bool BootupFinished { get; set; }

        /// <summary>Gets or sets the time stamp of the bootup event.</summary>
        [DataMember]
        public DateTime TimeStamp { get; set; }
        
        /// <summary>Initializes a new instance of the <see cref="InstrumentBootupEventData"/> class.</summary>
        public InstrumentBootupEventData()
        {
            // Both flags start false, and the sender must set the one that applies.
            this.BootupStarted = this.BootupFinished = false;
            // Stamped with the local time when the object is built, not when it is sent.
            this.TimeStamp = DateTime.Now;
        }
    }
}
