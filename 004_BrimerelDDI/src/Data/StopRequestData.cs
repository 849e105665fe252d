/*
 * Wraps a required StopRequest value so that it travels as a data contract.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
	public class StopRequestData
	{
		[DataMember]
		[Required]
		public StopRequest Request { get; set; }
	}
}
