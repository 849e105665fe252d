using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Data holder of the sample information to be stored in the raw file.
	/// </summary>
	[DataContract]
	public class RFW_UpdateSequenceRowEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets the sequence row sample information.
		/// </summary>
		/// <value>The sample information.</value>
		[DataMember]
		public byte[] SequenceRowSampleInfo { get; set; }
	}
}
