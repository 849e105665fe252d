/*
 * Holds the required server URL, kept as a string rather than a Uri.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
	public class DataChannelData
	{
		[Required]
		[DataMember]
		public string ServerUrl { get; set; }
	}
}
