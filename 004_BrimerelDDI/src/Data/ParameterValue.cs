using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents a parameter for a data source or a command
    /// </summary>
    [Serializable]
    [DataContract]
    public class ParameterValue
    {
        /// <summary>
        /// Must match the ParameterId of the ParameterType that describes this parameter.
        /// </summary>
        [DataMember]
        [Required]
        public string ParameterId { get; set; }
        /// <summary>
        /// Typed as object, so its runtime type depends on the serializer and the DataType of the
        /// parameter.
        /// </summary>
        [DataMember]
        [Required]
#pragma warning disable CA2227
        public object Value { get; set; }
#pragma warning restore CA2227
    }

    /// <summary>
    /// Represents return values
    /// StepId corresponds to the executing step id on the device
    /// </summary>
    [Serializable]
    [DataContract]
    public class ReturnData : ParameterValue
    {
        /// <summary>
        /// Links the returned value to the device step that produced it.
        /// </summary>
        [DataMember]
        public string StepId { get; set; }
    }
}
