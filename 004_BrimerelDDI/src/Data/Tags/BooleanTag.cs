using Brimerel.DDI.Data.Tags;
using System.Collections.Generic;

namespace Brimerel.DDI.Data.Tags
{
    /// <summary>
    /// A tag with type boolean
    /// </summary>
    public class BooleanTag : Tag
    {
        /// <inheritdoc cref="TagDataType" />
        public override TagDataType DataType { get => TagDataType.Boolean; set { } }

        /// <summary>
        /// default constructor for this class.
        /// </summary>
        public BooleanTag()
        {
        }

        /// <summary>
        /// The default value of the tag to be used if no value is set for this tag.
        /// </summary>
        public bool DefaultValue { get; set; }

        /// <summary>
        /// Whether the Tag must use value options for set only.
        /// </summary>
        public bool UseValueOptionsOnly { get; set; }

        /// <summary>
        /// A dictionary of value options for the tag.
        /// This option may be used instead of regular value range settings, if UseValueOptionsOnly is ste to true.
        /// </summary>
        public Dictionary<string, bool> ValueOptions { get; set; }
    }
}
