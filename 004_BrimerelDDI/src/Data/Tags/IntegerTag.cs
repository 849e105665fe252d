using Brimerel.DDI.Data.Tags;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Brimerel.DDI.Data.Tags
{
    /// <summary>
    /// A tag with type integer.
    /// </summary>
    public class IntegerTag : Tag
    {
        /// <inheritdoc cref="TagDataType" />
        public override TagDataType DataType { get => TagDataType.Integer; set { } }

        /// <summary>
        /// default constructor for this class.
        /// </summary>
        public IntegerTag()
        {
        }

        /// <summary>
        /// Represents the integer value of the tag that is to be used if no integer value is set for this tag.
        /// </summary>
        public int DefaultValue { get; set; }

        /// <summary>
        /// Represents the minimum value of the integer.
        /// </summary>
        [Required]
        public int MinValue { get; set; }

        /// <summary>
        /// Represents the maximum value of the integer.
        /// </summary>
        [Required]
        public int MaxValue { get; set; }

        /// <summary>
        /// The unit for this tag.
        /// </summary>
        [Required]
        public string Unit { get; set; }

        /// <summary>
        /// Whether the Tag must use value options for set only.
        /// </summary>
        public bool UseValueOptionsOnly { get; set; }

        /// <summary>
        /// A dictionary of value options for the tag.
        /// This option may be used instead of regular value range settings, if UseValueOptionsOnly is set to true.
        /// </summary>
        public Dictionary<string, int> ValueOptions { get; set; }
    }
}
