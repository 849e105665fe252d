using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data;

/// <summary>
/// Describes the result of the file add operation.
/// </summary>
[System.Serializable]
[DataContract]
public class FileOperationResult
{
    /// <summary>
    /// Indicates if the file add operation was successful.
    /// </summary>
    [Required]
    [DataMember]
    public bool Success { get; set; }

    /// <summary>
    /// If the operation fails, this message indicates the failure reason.
    /// </summary>
    [DataMember]
    public string Message { get; set; }
}
