using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents all tag values that are declared by a device.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DeviceTagValues
    {
        /// <summary>
        /// Tag values that are declared in the method
        /// </summary>
        [DataMember]
        public Dictionary<string, JsonElement?> MethodTagValues { get; set; }

        /// <summary>
        /// Tag values that are declared in resources
        /// </summary>
        [DataMember]
        public Dictionary<string, JsonElement?> AdditionalTagValues { get; set; }

        /// <summary>
        /// Tag values that are references to files/file sets
        /// </summary>
        [DataMember]
        public Dictionary<string, string> FileTagValues { get; set; }
    }
}
