using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Data holder of raw file header information that needs to be updated before saving a QUASANIX raw file.
	/// </summary>
	[DataContract]
	public class RFW_UpdateFileHeaderEventData : QUASANIXEventData
	{
		/// <summary>
		/// File header data to store on prepare.
		/// </summary>
		[DataMember]
		public byte[] FileHeader { get; set; }
	}
}
