using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Ursa
{
	/// <summary>
	/// Indicates the side of the plate which was faced up on the prep deck when the plate was scanned
	/// </summary>
	[DataContract]
	public enum UrsaPlateSide
	{
		/// <summary>
		/// Unknown is zero, so an unset side means the side was not determined.
		/// </summary>
		[EnumMember]
		Unknown = 0,
		[EnumMember]
		InvalidVerification = 1,
		[EnumMember]
		SideA = 2,
		[EnumMember]
		SideB = 3
	};
}
