using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Brimerel.DDI.Data.CustomSampleParameters
{
    /// <summary>
    /// A custom sample parameter with type Integer
    /// </summary>
    public class IntegerSampleParameter : CustomSampleParameter
    {
        /// <summary>
        /// Gets and sets the default value.
        /// </summary>
        public int DefaultValue { get; set; }

        /// <summary>
        /// Gets and sets the minimum value that is allowed to be set.
        /// </summary>
        [Required]
        public int MinValue { get; set; }

        /// <summary>
        /// Gets and sets the maximum value that is allowed to be set.
        /// </summary>
        [Required]
        public int MaxValue { get; set; }

        /// <summary>
        /// Gets and sets the unit associated with this property
        /// </summary>
        [Required]
        public string Unit { get; set; }

        /// <summary>
        /// If true, only value from the value options dictionary may be set.
        /// Otherwise, any value between the min and max values may be set.
        /// </summary>
        public bool UseValueOptionsOnly { get; set; }

        /// <summary>
        /// Value options is a map of strings to integers. If UseValueOptionsOnly is set
        /// to true, only values from this dictionary and not between min and max values
        /// may be set. This is useful to clearly define what values are named values to
        /// present to the user.
        /// </summary>
        public Dictionary<string, int> ValueOptions { get; set; }

        /// <summary>
        /// Specifies the DataType of this property. This value is automatically set and
        /// should not be overridden. Read-only.
        /// </summary>
        public override SampleParameterDataTypes DataType { get => SampleParameterDataTypes.Integer; set { } }
    }
}
