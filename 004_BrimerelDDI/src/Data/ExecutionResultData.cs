/*
 * An execution result reuses ValidationResultData's message list unchanged and declares no
 * members.
 */
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    [System.Serializable]
	[DataContract]
    public class ExecutionResultData : ValidationResultData
    {
    }
}
