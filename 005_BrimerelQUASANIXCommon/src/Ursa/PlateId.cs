using System.Runtime.Serialization;
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Ursa
{
	/// <summary>
	/// Indicates the id if the plate that has been loaded into AESIR.
	/// </summary>
	[DataContract]
	public enum PlateId
	{
		/// <summary>
		/// Empty is zero, so an unset PlateId means no plate is loaded.
		/// </summary>
		[EnumMember]
		[Description( "Empty" )]
		Empty = 0,
		/// <summary>
		/// P1 to P10 take the implicit values 1 to 10; inserting a member shifts every later value.
		/// </summary>
		[EnumMember]
		[Description( "P1" )]
		P1,
		[EnumMember]
		[Description( "P2" )]
		P2,
		[EnumMember]
		[Description( "P3" )]
		P3,
		[EnumMember]
		[Description( "P4" )]
		P4,
		[EnumMember]
		[Description( "P5" )]
		P5,
		[EnumMember]
		[Description( "P6" )]
		P6,
		[EnumMember]
		[Description( "P7" )]
		P7,
		[EnumMember]
		[Description( "P8" )]
		P8,
		[EnumMember]
		[Description( "P9" )]
		P9,
		[EnumMember]
		[Description( "P10" )]
		P10
	};
}
