/*
 * Enumerates link states as data-contract values with Description display text.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.TFComm
{
	/// <summary>
	/// Indicates the connection status
	/// </summary>
	[DataContract]
	public enum ConnectionStatus
	{
		[EnumMember]
		[Description("Error")]
		Error = -1,
		[EnumMember]
		[Description("Connected")]
		Connected = 0,
		/// <summary>
		/// Display text reads Disconnected, though the member is NotConnected.
		/// </summary>
		[EnumMember]
		[Description("Disconnected")]
		NotConnected = 1
	};
}
