/*
 * Carries only a validity flag, which defaults to false.
 */
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
    public class ResponseData
	{
		[DataMember]
		public bool IsValid { get; set; }
	}
}
