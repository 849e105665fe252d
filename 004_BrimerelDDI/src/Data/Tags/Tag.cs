using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Brimerel.DDI.Data.Tags
{
    /// <summary>
    /// Represents a tag.
    /// </summary>
    public class Tag
    {
        /// <summary>
        /// default constructor for this class.
        /// </summary>
        [JsonConstructor]
        public Tag()
        {
        }

        /// <summary>
        /// The identifier of a tag.
        /// </summary>
        [Required]
        public string Id { get; set; }

        /// <summary>
        /// The name of a tag, typically shown in user-interfaces.
        /// </summary>
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// The description of a tag.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Indicates whether this tag is required to be set.
        /// </summary>
        public bool Required { get; set; }

        /// <summary>
        /// Indicates if only the sequence has the option to set a certain chemistry/procedure element
        /// </summary>
        public bool SetInSequence { get; set; }

        /// <inheritdoc cref="TagDataType" />
        [Required]
        public virtual TagDataType  DataType { get; set; }
    }
}
