using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Reports subdevice changes as two id lists; either list may be null when nothing was added or
    /// removed.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class SubdeviceChangeData
    {
        /// <summary>
        /// The hierachy Ids of the Subdevices added.
        /// </summary>
        [DataMember]
        public List<string> SubdeviceHierarchyIdsAdded { get; set; }

        /// <summary>
        /// The hierachy Ids of the Subdevices removed.
        /// </summary>
        [DataMember]
        public List<string> SubdeviceHierarchyIdsRemoved { get; set; }
    }
}
