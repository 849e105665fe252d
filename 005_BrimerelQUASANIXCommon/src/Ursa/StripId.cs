/*
 * Names the strip positions as data-contract values with matching Description text, running from
 * Empty through two rows of twelve.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Ursa
{
	/// <summary>
	/// Indicates the id of the strip that has been loaded into AESIR.
	/// </summary>
	[DataContract]
	public enum StripId
	{
		/// <summary>
		/// Empty is zero, so a default StripId means no strip is loaded.
		/// </summary>
		[EnumMember]
		[Description( "Empty" )]
		Empty = 0,
		/// <summary>
		/// Values count upward implicitly, so A1 through A12 hold 1 to 12.
		/// </summary>
		[EnumMember]
		[Description( "A1" )]
		A1,
		[EnumMember]
		[Description( "A2" )]
		A2,
		[EnumMember]
		[Description( "A3" )]
		A3,
		[EnumMember]
		[Description( "A4" )]
		A4,
		[EnumMember]
		[Description( "A5" )]
		A5,
		[EnumMember]
		[Description( "A6" )]
		A6,
		[EnumMember]
		[Description( "A7" )]
		A7,
		[EnumMember]
		[Description( "A8" )]
		A8,
		[EnumMember]
		[Description( "A9" )]
		A9,
		[EnumMember]
		[Description( "A10" )]
		A10,
		[EnumMember]
		[Description( "A11" )]
		A11,
		[EnumMember]
		[Description( "A12" )]
		A12,
		/// <summary>
		/// B1 follows A12 and takes 13, and B12 ends at 24, so each B value is its A counterpart
		/// plus twelve.
		/// </summary>
		[EnumMember]
		[Description( "B1" )]
		B1,
		[EnumMember]
		[Description( "B2" )]
		B2,
		[EnumMember]
		[Description( "B3" )]
		B3,
		[EnumMember]
		[Description( "B4" )]
		B4,
		[EnumMember]
		[Description( "B5" )]
		B5,
		[EnumMember]
		[Description( "B6" )]
		B6,
		[EnumMember]
		[Description( "B7" )]
		B7,
		[EnumMember]
		[Description( "B8" )]
		B8,
		[EnumMember]
		[Description( "B9" )]
		B9,
		[EnumMember]
		[Description( "B10" )]
		B10,
		[EnumMember]
		[Description( "B11" )]
		B11,
		[EnumMember]
		[Description( "B12" )]
		B12
	};
}
