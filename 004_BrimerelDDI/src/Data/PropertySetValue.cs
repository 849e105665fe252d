using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Base for set requests; the known types let serializers restore the simple and composite
    /// variants.
    /// </summary>
    [System.Serializable]
    [DataContract]
    [KnownType(typeof(SimpleSetValue))]
    [KnownType(typeof(CompositeSetValue))]
    public class PropertySetValue
    {
        /// <summary>
        /// Id of the property (either simple or composite)
        /// that is to be set.
        /// </summary>
        [Required]
        [DataMember]
        public string PropertyId { get; set; }
    }

    /// <summary>
    /// The value to assign to one simple property.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class SimpleSetValue : PropertySetValue
    {
        /// <summary>
        /// Value to set.
        /// </summary>
        [Required]
        [DataMember]
        public object SetValue { get; set; }
    }


    /// <summary>
    /// Sets several simple properties that belong to one composite property.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class CompositeSetValue : PropertySetValue
    {
        /// <summary>
        /// The values to set for each Simple Property.
        /// </summary>
        [Required]
        [DataMember]
        public System.Collections.Generic.List<SimpleSetValue> Values { get; set; }
    }
}
