using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Bookkeeping record for an added file, including where it is exposed for the driver to
    /// consume.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class AddFileData : FileInfoId
    {
        public AddFileData() { }

        /// <summary>
        /// Copies the path, type, version and id from fid; Details, DateTime and the shared folder
        /// and file name stay at their defaults and must be set afterwards.
        /// </summary>
        public AddFileData(FileInfoId fid) : base(fid)
        {
        }

        /// <summary>
        /// User provided information about the file.
        /// </summary>
        [DataMember]
        public string Details { get; set; }

        /// <summary>
        /// For bookkeeping purposes, the date/time when the file was added.
        /// </summary>
        [Required]
        [DataMember]
        public DateTimeOffset DateTime { get; set; }

        /// <summary>
        /// Folder where the exposed file is stored for the driver to consume.
        /// </summary>
        [Required]
        [DataMember]
        public string SharedFolderPath { get; set; }

        /// <summary>
        /// Name of the file, as exposed for the driver to consume.
        /// </summary>
        [Required]
        [DataMember]
        public string SharedFileName { get; set; }
    }
}
