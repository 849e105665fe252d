using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Status of an add operation that also reports the folder where the file with the requested
    /// version is stored.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class AddFileLocation : FileOperationStatus
    {
        /// <summary>
        /// Path to the folder where the file with the required version is stored.
        /// </summary>
        [Required]
        [DataMember]
        public string FolderPath { get; set; }
    }
}
