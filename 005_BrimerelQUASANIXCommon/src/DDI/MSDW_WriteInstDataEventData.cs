using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Data holder of information to be written in the Mass spec data blocks of a QUASANIX raw file.
	/// </summary>
	[DataContract]
	public class MSDW_WriteInstDataEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets the data block.
		/// </summary>
		/// <value>The data block.</value>
		[DataMember]
		public byte[] DataBlock { get; set; }

		/// <summary>
		/// Gets or sets the type of the data packet.
		/// </summary>
		/// <value>The type of the packet.</value>
		[DataMember]
		public DDISpectrumPacketType PacketType { get; set; }
	}
}
