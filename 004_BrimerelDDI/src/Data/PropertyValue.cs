using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Base for property values; the known types let serializers restore SimpleValue and
    /// CompositeValue.
    /// </summary>
    [KnownType(typeof(SimpleValue))]
    [KnownType(typeof(CompositeValue))]
    public abstract class PropertyValue
    {
        /// <summary>
        /// Id of the property.
        /// </summary>
        [Required]
        [DataMember]
        public string PropertyId { get; set; }
    }

    /// <summary>
    /// CurrentValue and SetValue are typed as object, so the type of the value depends on the
    /// serializer that reads it.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class SimpleValue : PropertyValue
    {
        /// <summary>
        /// Current value of the property.
        /// May not be provided for simple properties
        /// that do not have a current value associated
        /// with them.
        /// </summary>
        /// <remarks>Value types are one of:
        /// number, string, boolean, DateTime </remarks>
        [DataMember]
        public object CurrentValue { get; set; }

        /// <summary>
        /// The value last set.
        /// </summary>
        /// <remarks>Value types are one of:
        /// number, string, boolean.  Will only be provided for 
        /// properties that can be set.</remarks>
        [DataMember]
        public object SetValue { get; set; }

        /// <summary>
        /// Provides an indication of what the state of things are.
        /// </summary>
        [DataMember]
        public PropertyState? State { get; set; }
    }


    /// <summary>
    /// Groups the simple values that make up a composite property.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class CompositeValue : PropertyValue
    {
        /// <summary>
        /// The current values of all the properties.
        /// </summary>
        [Required]
        [DataMember]
        public System.Collections.Generic.List<SimpleValue> Values { get; set; }
    }
}
