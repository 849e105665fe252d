using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data;

/// <summary>
/// Defines the status of a file operation for the driver. 
/// </summary>
[System.Serializable]
[DataContract]
public class FileOperationStatus
{
    /// <summary>
    /// The ID of the file the operation refers to.
    /// </summary>
    [Required]
    [DataMember]
    public string FileId { get; set; }

    /// <summary>
    /// Status indicated by the driverSDK.
    /// </summary>
    [Required]
    [DataMember]
    public FileOperationState State { get; set; }

    /// <summary>
    /// If an error occurred, this message indicates the reason.
    /// </summary>
    [DataMember]
    public string Message { get; set; }

    /// <summary>
    /// Indicates if the file operation status was complete and successful.
    /// </summary>
    public bool IsSuccessful() => State == FileOperationState.Success;
}
