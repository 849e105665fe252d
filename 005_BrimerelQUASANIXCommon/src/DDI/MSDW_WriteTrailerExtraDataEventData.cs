using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Data holder of information to be written in the Mass spec extended trailer block of a QUASANIX raw file.
	/// </summary>
	[DataContract]
	public class MSDW_WriteTrailerExtraDataEventData : QUASANIXEventData
	{
		/// <summary>
		/// The trailer extra data.
		/// </summary>
		[DataMember]
		public byte[] Data;
	}
}
