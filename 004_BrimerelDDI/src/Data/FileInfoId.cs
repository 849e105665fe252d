/*
 * Adds a required file ID to FileInfo; the constructors let a caller build or copy the ID and the
 * base file fields together.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
    public class FileInfoId : FileInfo
    {        
        public FileInfoId(){}

        public FileInfoId(string fileId, FileInfo fi) : base(fi)
        {
            // A null file ID throws here, but only after base(fi) has already rejected a null fi.
            FileId = fileId ?? throw new System.ArgumentNullException("fileId");
        }

        public FileInfoId(FileInfoId fid) : base(fid)
        {
            if (fid == null) throw new ArgumentNullException("fid");

            this.FileId = fid.FileId;
        }

        /// <summary>
        /// The ID of the file.
        /// </summary>
        [Required]
        [DataMember]
        public string FileId { get; set; }
    }
}
