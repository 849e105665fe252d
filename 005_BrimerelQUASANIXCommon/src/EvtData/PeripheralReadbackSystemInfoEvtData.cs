namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Brimerel.QUASANIX.Common.SystemData;

    /// <summary>The peripheral readback system info event data.</summary>
    [Serializable]
    [DataContract]
    public class PeripheralReadbackSystemInfoEvtData : QUASANIXEventData
    {
        /// <summary>Initializes a new instance of the <see cref="PeripheralReadbackSystemInfoEvtData"/> class.</summary>
        public PeripheralReadbackSystemInfoEvtData()
        {
            // Starts with an empty list so items can be added without a null check.
            this.StatusItemList = new List<StatusItem>();
        }

        /// <summary>Gets or sets the status item list.</summary>
        [DataMember]
        public List<StatusItem> StatusItemList { get; set; }
    }
}
