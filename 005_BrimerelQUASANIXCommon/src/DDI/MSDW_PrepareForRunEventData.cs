using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Data holder of mass spec given when preparing mass spec writer for a run.
	/// </summary>
	[DataContract]
	public class MSDW_PrepareForRunEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets the instrument id used for the raw file.
		/// </summary>
		/// <value>The instrument id.</value>
		[DataMember]
		public byte[] InstrumentId { get; set; }

		/// <summary>
		/// Gets or sets the scan headers.
		/// </summary>
		/// <value>The scan headers.</value>
		[DataMember]
		public byte[] Headers { get; set; }

		/// <summary>
		/// Gets or sets specific run info about the instrument.
		/// </summary>
		/// <value>The run header info.</value>
		[DataMember]
		public byte[] RunHeaderInfo { get; set; }

		/// <summary>
		/// Gets or sets the scan events.
		/// </summary>
		/// <value>The scan events.</value>
		[DataMember]
		public byte[] MethodScanEvents { get; set; }
	}
}
