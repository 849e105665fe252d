using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data;

/// <summary>
/// Defines the status of a file versions query operation for the driver.
/// </summary>
[System.Serializable]
[DataContract]
public class FileVersionsStatus : FileOperationStatus
{
    /// <summary>
    /// The list of file versions for the queried file.
    /// </summary>
    [Required]
    [DataMember]
    public IList<FileVersion> Versions { get; set; }
}
