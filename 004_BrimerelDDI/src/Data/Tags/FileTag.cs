namespace Brimerel.DDI.Data.Tags
{
    /// <summary>
    /// a file tag.
    /// </summary>
    public class FileTag
    {
        /// <summary>
        /// The identifier of a tag.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The name of a tag, typically shown in user-interfaces.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The description of a tag.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The type of file.
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// Indicates whether this file tag is required to be set.
        /// </summary>
        public bool Required { get; set; }
    }
}
