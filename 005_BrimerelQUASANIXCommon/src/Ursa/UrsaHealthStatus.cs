using System.Runtime.Serialization;
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Ursa
{
	/// <summary>
	/// Indicates the health status of TFComm client
	/// </summary>
	[DataContract]
	public enum UrsaHealthStatus
	{
		/// <summary>
		/// Unknown is zero, so an unset status reads as Unknown rather than Ok.
		/// </summary>
		[EnumMember]
		[Description("Unknown")]
		Unknown = 0,
		[EnumMember]
		[Description("Not Present")]
		NotPresent = 1,
		[EnumMember]
		[Description("OK")]
		Ok = 2,
		[EnumMember]
		[Description("Error")]
		Error = 3
	};
}
