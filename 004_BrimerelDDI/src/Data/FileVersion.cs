using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data;

/// <summary>
/// Describes the result of the file version query.
/// </summary>
[System.Serializable]
[DataContract]
public class FileVersion
{
    /// <summary>
    /// The version of the file.
    /// </summary>
    [Required]
    [DataMember]
    public Version Version { get; set; }

    /// <summary>
    /// The last modified date/time of the file.
    /// </summary>
    [Required]
    [DataMember]
    public DateTimeOffset DateTime { get; set; }

    /// <summary>
    /// The optional details defined for the file.
    /// </summary>
    [DataMember]
    public string Details { get; set; }
}
