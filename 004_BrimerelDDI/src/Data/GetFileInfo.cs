using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Request to fetch a stored file from the given base folder.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class GetFileInfo : FileInfo
    {
        /// <summary>
        /// Folder where the file is stored.
        /// </summary>
        [Required]
        [DataMember]
        public string BaseFolder { get; set; }
    }
}
