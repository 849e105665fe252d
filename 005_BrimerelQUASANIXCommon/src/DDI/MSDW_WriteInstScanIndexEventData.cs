using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Data holder of information to be written in the Instrument scan index blocks of a QUASANIX raw file
	/// </summary>
	[DataContract]
	public class MSDW_WriteInstScanIndexEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets the scan index.
		/// </summary>
		/// <value>The scan index.</value>
		[DataMember]
		public byte[] ScanIndex { get; set; }

		/// <summary>
		/// Gets or sets the trailer scan event.
		/// </summary>
		/// <value>The trailer scan event.</value>
		[DataMember]
		public byte[] TrailerScanEvent { get; set; }
	}
}
