using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	/// <summary>
	/// Describes a stored file by relative path, type and optional version; it is the base of the
	/// add, get and id variants.
	/// </summary>
	[System.Serializable]
	[DataContract]
    public class FileInfo
	{
        /// <summary>
        /// Parameterless constructor needed by serializers that create the object before filling in
        /// its members.
        /// </summary>
        public FileInfo() {}

        /// <summary>
        /// Copy constructor; it copies the Version reference, and callers pass derived instances
        /// through it as well.
        /// </summary>
        public FileInfo(FileInfo fi)
        {
            // Throws instead of copying from null, because the derived copy constructors rely on
            // this check running first.
            if (fi == null) throw new ArgumentNullException("fi");

            this.RelativePath = fi.RelativePath;
            this.Type = fi.Type;
            this.Version = fi.Version;
        }

		/// <summary>
	    /// Relative path of the file. For example: "spdriver\standardmethods\ams.sldmethx"
		/// </summary>
		[Required]
		[DataMember]
		public string RelativePath { get; set; }
		
		/// <summary>
        /// The type of file.
		/// </summary>
		/// <remarks>
        /// Available expected types are:
        /// acquisitionCustomMethod, reportMethod, worklistMethod, masterMethod
		/// </remarks>
		[Required]
		[DataMember]
		public string Type { get; set; }

        /// <summary>
        /// File version.
        /// Optional since not all file types have versions (custom methods for example do not have a version).
        /// </summary>
        [DataMember]
        public System.Version Version { get; set; }
    }
}
