/*
 * A file add status that adds nothing to its base FileOperationStatus.
 */
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    [System.Serializable]
    [DataContract]
    public class AddFileStatus : FileOperationStatus
    {
    }
}
