using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Data holder of information to be written in the Mass spec Status logs of a QUASANIX raw file.
	/// </summary>
	[DataContract]
	public class MSDW_WriteStatusLogEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets the retention time.
		/// </summary>
		/// <value>The retention time.</value>
		[DataMember]
		public float RetentionTime { get; set; }

		/// <summary>
		/// The status log data.
		/// </summary>
		[DataMember]
		public byte[] Data;
	}
}
