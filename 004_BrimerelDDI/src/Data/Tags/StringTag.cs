using Brimerel.DDI.Data.Tags;
using System.ComponentModel.DataAnnotations;

namespace Brimerel.DDI.Data.Tags
{
    /// <summary>
    /// A tag with type string
    /// </summary>
    public class StringTag : Tag
    {
        /// <inheritdoc cref="TagDataType" />
        public override TagDataType DataType { get => TagDataType.String; set { } }

        /// <summary>
        /// default constructor for this class.
        /// </summary>
        public StringTag()
        {
        }

        /// <summary>
        /// Represents the string value of the tag that is to be used if no string value is set for this tag.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Represents the length of the string that the tag should have.
        /// </summary>
        [Required]
        public int Length { get; set; }
    }
}
