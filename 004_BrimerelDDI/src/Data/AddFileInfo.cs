using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Request to store a file; BaseFolder is required and Details is free text stored alongside
    /// the file.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class AddFileInfo : FileInfo
    {
        /// <summary>
        /// Folder where the file should be stored.
        /// Unless specified, this field will be the same as the application data folder.
        /// </summary>
        [Required]
        [DataMember]
        public string BaseFolder { get; set; }

        /// <summary>
        /// Details to be stored alongside the file.
        /// </summary>
        [DataMember]
        public string Details { get; set; }
    }
}
