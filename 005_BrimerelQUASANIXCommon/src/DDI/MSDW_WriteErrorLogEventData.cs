using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Holder of error log yet to be written to a QUASANIX raw file.
	/// </summary>
	[DataContract]
	public class MSDW_WriteErrorLogEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets the retention time used.
		/// </summary>
		/// <value>The retention time.</value>
		[DataMember]
		public float RetentionTime { get; set; }

		/// <summary>
		/// Gets or sets the error log.
		/// </summary>
		/// <value>The error log.</value>
		[DataMember]
		public string ErrorLog { get; set; }
	}
}
