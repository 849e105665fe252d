/*
 * Reports whether the data channel with the given ID was created; the three error strings are
 * optional and carry failure details.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
	public class DataChannelCreationState
	{
		[Required]
		[DataMember]
		public string DataChannelId { get; set; }

		[Required]
		[DataMember]
		public bool Created { get; set; }

		[DataMember]
		public string ErrorId { get; set; }

		[DataMember]
		public string Error { get; set; }

		[DataMember]
		public string ErrorLocalizationId { get; set; }
	}
}
