/*
 * Holds a queue's required list of sequences and three optional samples: OnErrorSample,
 * QueueBeginSample and QueueEndSample.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
	public class QueueData
	{
		[DataMember]
		[Required]
		public System.Collections.Generic.List<SequenceData> Sequences { get; set; }

		[DataMember]
		public SampleData OnErrorSample { get; set; }

		[DataMember]
		public SampleData QueueBeginSample { get; set; }

		[DataMember]
		public SampleData QueueEndSample { get; set; }
	}
}
