using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data;

/// <summary>
/// Describes the result of the file version query.
/// </summary>
[System.Serializable]
[DataContract]
public class FileVersionsResult : FileOperationResult
{
    /// <summary>
    /// The list of file versions for the queried file.
    /// </summary>
    [Required]
    [DataMember]
    public IList<FileVersion> Versions { get; set; }
}
