using System.Runtime.Serialization;
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Ursa
{
	/// <summary>
	/// Indicates the status of the solvent of AESIR
	/// </summary>
	[DataContract]
	public enum UrsaSolventStatus
	{
		/// <summary>
		/// Unknown is -1 so that zero can mean Empty and one Full.
		/// </summary>
		[EnumMember]
		[Description("Unknown")]
		Unknown = -1,
		[EnumMember]
		[Description("Empty")]
		Empty = 0,
		[EnumMember]
		[Description("Full")]
		Full = 1
	};
}
