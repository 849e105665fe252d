using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// This class represents component information created by ComponentDetectionUtil.
    /// </summary>
    [DataContract]
    public class ComponentInfo
    {
        /// <summary>
        /// Gets or sets the component category.
        /// </summary>
        [DataMember]
        public string ComponentCategory { get; set; }

        /// <summary>
        /// Gets or sets the name of component. This should be unique.
        /// </summary>
        [DataMember]
        public string ComponentName { get; set; }

        /// <summary>
        /// Gets or sets the previous component.
        /// </summary>
        [DataMember]
        public string PreviousComponent { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        [DataMember]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the material id.
        /// </summary>
        [DataMember]
        public string MaterialID { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        [DataMember]
        public ComponentState State { get; set; }
    }

    /// <summary>
    /// This class encapsulates a list of <see cref="ComponentInfo"/> objects to be passed in as <see cref="QUASANIXEventData"/>.
    /// </summary>
    [DataContract]
    public class ConfigurableComponentsUpdatedData : QUASANIXEventData
    {
        /// <summary>
        /// The list of Components.
        /// </summary>
        [DataMember]
        public IEnumerable<ComponentInfo> Components { get; set; }
    }
}
