using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data;

/// <summary>
/// Defines the status of a file get operation for the driver. 
/// </summary>
[System.Serializable]
[DataContract]
public class GetFileStatus : FileOperationStatus
{
    /// <summary>
    /// The shared file path of the requested file.
    /// </summary>
    [Required]
    [DataMember]
    public string SharedFilePath { get; set; }
}
