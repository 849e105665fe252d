using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Brimerel.DDI.Data.Tags
{
    /// <summary>
    /// A tag with type double
    /// </summary>
    public class DoubleTag : Tag
    {
        /// <inheritdoc cref="TagDataType" />
        public override TagDataType  DataType { get => TagDataType.Double; set { } }

        /// <summary>
        /// default constructor for this class.
        /// </summary>
        public DoubleTag()
        {
        }

        /// <summary>
        /// Represents the double value of the tag that is to be used if no double value is set for this tag.
        /// </summary>
        public double DefaultValue { get; set; }

        /// <summary>
        /// Represents the minimum value that can be set for a double tag.
        /// </summary>
        [Required]
        public double MinValue { get; set; }

        /// <summary>
        /// Represents the maximum value that can be set for a double value.
        /// </summary>
        [Required]
        public double MaxValue { get; set; }

        /// <summary>
        /// The precision of the double for this tag
        /// </summary>
        [Required]
        public int Precision { get; set; }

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
        /// </summary>
        public Dictionary<string, double> ValueOptions { get; set; }
    }
}
