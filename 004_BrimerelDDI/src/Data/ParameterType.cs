/*
 * Describes one parameter: its identifier, display text, data type and default, and for string or
 * numeric types the precision, unit, allowed value options, whether a value is needed, and the
 * allowed range.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Represents the type of a parameter
    /// </summary>
    [Serializable]
    [DataContract]
    public class ParameterType
    {
        [DataMember]
        [Required]
        public string ParameterId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DataType DataType { get; set; }
        /// <summary>
        /// Typed object, so this class does not tie its runtime type to DataType; the same holds
        /// for MinValue, MaxValue and the ValueOptions values.
        /// </summary>
        [DataMember]
#pragma warning disable CA2227
        public object DefaultValue { get; set; }
#pragma warning restore CA2227

        #region Implementation for a string based and numeric data types

        [DataMember]
        public int Precision { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public bool UseValueOptionsOnly { get; set; }
        [DataMember]
        public bool UseValueOptionsLabels { get; set; } = false;
        [DataMember]
        public Dictionary<string, object> ValueOptions { get; set; }
        /// <summary>
        /// This boolean states whether the parameter needs a value; it is separate from the
        /// [Required] attribute on ParameterId.
        /// </summary>
        [DataMember]
        public bool Required { get; set; }
        /// <summary>
        /// Defaults are the extremes of double, so an unset range admits any double value.
        /// </summary>
        [DataMember]
        public object MinValue { get; set; } = double.MinValue;
        [DataMember]
        public object MaxValue { get; set; } = double.MaxValue;

        #endregion Implementation for a string based and numeric data types
    }
}
