namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>The readback index mapping evt data.</summary>
    [Serializable]
    [DataContract]
    public class ReadbackIndexMappingEvtData : QUASANIXEventData
    {
        /// <summary>Initializes a new instance of the <see cref="ReadbackIndexMappingEvtData"/> class.</summary>
        public ReadbackIndexMappingEvtData()
        {
            // Replaces the null from the field initializer, because initializers run before the
            // constructor body.
            this.IndexMapping = new Dictionary<string, int>();
        }

        /// <summary>Gets or sets the index mapping in key value pairs for:       modNameTag, instance.</summary>
        [DataMember]
        public Dictionary<string, int> IndexMapping = null;
    }
}
