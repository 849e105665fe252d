/*
 * Enums for source types and instrument identity. In the source enums Any is -1 and values are
 * mostly set by position, with a few explicit jumps after which counting carries on, so inserting
 * a member renumbers everything after it. For the enums marked [DataContract], only members with
 * [EnumMember] pass through the data-contract serializer.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Config
{
	[DataContract]
	public enum eSourceType
	{
		[EnumMember]
		[Description("Any")]
		eSourceType_Any = -1,
		[EnumMember]
		[Description("NSI")]
		eSourceType_NSI,
		[EnumMember]
		[Description("H-ESI")]
		eSourceType_Heated_ESI,
		[EnumMember]
		[Description("APCI")]
		eSourceType_APCI,
		[EnumMember]
		[Description("APPI")]
		eSourceType_APPI,
		[EnumMember]
		[Description("Paper-Spray")]
		eSourceType_Paper_Spray,
		[EnumMember]
		[Description("ESI")]
		eSourceType_ESI,
		[EnumMember]
		[Description("Combo H-ESI/APCI")]
		eSourceType_Combo_HESIAPCI,
		[EnumMember]
		[Description("EI/CI")]
		eSourceType_EICI,
		[EnumMember]
		[Description("Gateshead")]
		eSourceType_Gateshead,
		[EnumMember]
		[Description("Calvin")]
		eSourceType_Calvin,
		/// <summary>
		/// eSourceType_NumItems has neither attribute and takes 10, ending the run that starts at
		/// 0; the members after it keep counting, so it is not the total member count.
		/// </summary>
		eSourceType_NumItems,
		[EnumMember]
		[Description("EASY-Spray")]
		eSourceType_Easy_Spray,
		[EnumMember]
		[Description("Combo H-ESI")]
		eSourceType_Combo_HESI,
		[EnumMember]
		[Description("Combo APCI")]
		eSourceType_Combo_APCI,
		[EnumMember]
		[Description("EI")]
		eSourceType_EI,
		[EnumMember]
		[Description("CI")]
		eSourceType_CI,
		/// <summary>
		/// LD, FAB and PB, like the other members here without [EnumMember], can't be written by
		/// the data-contract serializer, which throws for unmarked values of a [DataContract] enum.
		/// </summary>
		[Description("LD")]
		eSourceType_LD,
		[Description("FAB")]
		eSourceType_FAB,
		[Description("PB")]
		eSourceType_PB,
		/// <summary>
		/// MALDI lands on 19 and DART on 22 by position, the same numbers eInstalledSourceType sets
		/// explicitly for its MALDI and DART.
		/// </summary>
		[EnumMember]
		[Description("MALDI")]
		eSourceType_MALDI,
		[Description("APCI/APPI combo")]
		eSourceType_APCI_APPI,
		[Description("AP MALDI")]
		eSourceType_AP_MALDI,
		[EnumMember]
		[Description("DART")]
		eSourceType_DART,
		[Description("Smart Source")]
		eSourceType_Smart_Source = 98,
		[Description("Unknown Source Type")]
		eSourceType_Unknown = 99,
		/// <summary>
		/// The members from here count on from eSourceType_Unknown at 99 and run 100 to 104, ending
		/// with eNone.
		/// </summary>
		[EnumMember]
		[Description("Ursa")]
		Ursa,
		[EnumMember]
		[Description("Gateshead Interface")]
		eGatesheadInterface,
		[EnumMember]
		[Description("Mosaic VII")]
		eMosaicVII,
		[EnumMember]
		[Description("Mosaic ES VII")]
		eMosaicESVII,
		[EnumMember]
		[Description("None")]
		eNone
	}

	[DataContract]
	public enum eInstalledSourceType
	{
		[EnumMember]
		eInstalledSourceType_Any = -1,
		[EnumMember]
		[Description("NSI")]
		eInstalledSourceType_NSI,
		[EnumMember]
		[Description("H-ESI")]
		eInstalledSourceType_Heated_ESI,
		[EnumMember]
		[Description("APCI")]
		eInstalledSourceType_APCI,
		[EnumMember]
		[Description("APPI")]
		eInstalledSourceType_APPI,
		[EnumMember]
		[Description("Paper-Spray")]
		eInstalledSourceType_Paper_Spray,
		[EnumMember]
		[Description("ESI")]
		eInstalledSourceType_ESI,
		[EnumMember]
		[Description("Combo H-ESI/APCI")]
		eInstalledSourceType_Combo_HESIAPCI,
		[EnumMember]
		[Description("EI/CI")]
		eInstalledSourceType_EICI,
		[EnumMember]
		[Description("Gateshead")]
		eInstalledSourceType_Gateshead,
		[EnumMember]
		[Description("Calvin")]
		eInstalledSourceType_Calvin,
		/// <summary>
		/// Up to Calvin both source enums hold the same numbers, 0 to 9. From here they differ:
		/// HESI_PLUS takes 10, the value eSourceType gives its NumItems, so a cast keeps its
		/// meaning only up to 9.
		/// </summary>
		[EnumMember]
		[Description("HESI_PLUS")]
		eInstalledSourceType_HESI_PLUS,
		[EnumMember]
		[Description("APCI_PLUS")]
		eInstalledSourceType_APCI_PLUS,
		[EnumMember]
		[Description("ESI_PLUS")]
		eInstalledSourceType_ESI_PLUS,
		/// <summary>
		/// NumItems takes 13, after ESI_PLUS at 12, and lacks [EnumMember].
		/// </summary>
		eInstalledSourceType_NumItems,
		[EnumMember]
		[Description("MALDI")]
		eInstalledSourceType_MALDI = 19,
		[EnumMember]
		[Description("DART")]
		eInstalledSourceType_DART = 22,
		[Description("Smart Source")]
		eInstalledSourceType_Smart_Source = 98,
		/// <summary>
		/// The members from here count on from Smart_Source at 98, running 99 to 107 with Unknown
		/// last. Because 99 is eSourceType_Unknown in the other enum, a cast there changes meaning.
		/// </summary>
		[EnumMember]
		[Description("Sciex")]
		Sciex,
		[EnumMember]
		[Description("Spray")]
		Spray,
		[EnumMember]
		[Description("Ursa Californium")]
		Ursa_Calif,
		[EnumMember]
		[Description("UV")]
		UV,
		[EnumMember]
		[Description("OptiSpray")]
		OptiSpray,
		[EnumMember]
		[Description("Californium OptiSpray")]
		Califorinium_OptiSpray,
		[EnumMember]
		[Description("Aurum")]
		Aurum,
		[EnumMember]
		[Description("Heated APCI")]
		Heated_APCI,
		[EnumMember]
		[Description("Unknown")]
		Unknown
	}

	[DataContract]
	public enum eSubSourceType
	{
		[EnumMember]
		[Description("Any")]
		eSubSourceType_Any = -1,
		[EnumMember]
		[Description("Aurum")]
		eSubSourceType_GH_Aurum,
		[EnumMember]
		[Description("Californium")]
		eSubSourceType_GH_Californium,
		[EnumMember]
		[Description("EI/CI")]
		eSubSourceType_GC_EI_CI,
		[EnumMember]
		[Description("AEI")]
		eSubSourceType_GC_AEI,
		[EnumMember]
		[Description("AEI/ACI")]
		eSubSourceType_GC_AEI_ACI,
		[EnumMember]
		[Description("No Source")]
		NoSource,
		[EnumMember]
		[Description("NanoCart")]
		NanoCart,
		[EnumMember]
		[Description("OptiSpray")]
		OptiSpray,
		[EnumMember]
		[Description("Unknown")]
		Unknown
	}

	public enum eInstType
	{
		/// <summary>
		/// No member is 0, so an unset field of this type holds 0, which matches no name.
		/// </summary>
		Unknown = -1,
		Calcium = 1,
		Hyperion = 2,
		Merkur = 3,
		Thorium = 4
	}

	/// <summary>
	/// eInstSubType and eInstModel share many names with different numbers: Calcium_1 is 1 here and
	/// 2 in eInstModel, and Hyperion_1 is 2 here and 1 there, so map between them by name.
	/// </summary>
	public enum eInstSubType
	{
		Unknown = -1,
		Thorium_1 = 0,
		Calcium_1 = 1,
		Hyperion_1 = 2,
		Hyperion_Suhaili = 3,
		Hyperion_A = 4,
		Hyperion_U = 5,
		Calcium_2 = 6,
		Merkur_A = 7,
		Hyperion_A_P = 8,
		Hyperion_U_P = 9,
		Hyperion_E = 10,
		Merkur_B = 11,
		Merkur_M = 12,
		Merkur_Q = 13,
		Calcium_H = 14,
		Calcium_S = 15,
		Merkur_Micro = 16,
		Merkur_GC = 17,
		Calcium_Na = 18,
		Hyperion_A_P_Plus = 19,
		Hyperion_U_P_Plus = 20,
		Hyperion_E_Plus = 21,
		Calcium_Co = 22,
		Calcium_Ti = 23,
		Merkur_O = 24,
		Merkur_HA = 25,
		Merkur_HM = 26,
		Merkur_HB = 27
	}

	public enum eInstModel
	{
		Unknown = -1,
		Thorium_1 = 0,
		Hyperion_1 = 1,
		Calcium_1 = 2,
		Hyperion_Suhaili = 3,
		Hyperion_A = 4,
		Hyperion_U = 5,
		Hyperion_A_MD = 6,
		Calcium_2 = 7,
		Merkur_A = 8,
		Merkur_B = 9,
		Merkur_M = 10,
		Merkur_Q = 11,
		Hyperion_A_P = 12,
		Hyperion_U_P = 13,
		Hyperion_E = 14,
		Calcium_H = 15,
		Calcium_S = 16,
		Merkur_Micro = 17,
		Merkur_GC = 18,
		Hyperion_A_P_MD = 19,
		Hyperion_U_P_MD = 20,
		Calcium_Na = 21,
		Hyperion_A_P_Plus = 22,
		Hyperion_U_P_Plus = 23,
		Hyperion_E_Plus = 24,
		Calcium_Co = 25,
		Calcium_Ti = 26,
		Merkur_O = 27,
		Merkur_HA = 28,
		Merkur_HM = 29,
		Merkur_HB = 30,
		/// <summary>
		/// From here the members have no value and count on from Merkur_HB at 30, running 31 to 60,
		/// so adding one inside this run renumbers every member after it.
		/// </summary>
		Fusion,
		Lumos,
		Helios,
		ID_X,
		Eclipse,
		Cascadion,
		Endura,
		Quantiva,
		Endura_MD,
		Exploris_480,
		Exploris_120,
		Exploris_240,
		Quan,
		Exploris_MX,
		Exploris_GC,
		Quantis,
		Altis,
		Fortis,
		Quantis_MD,
		Altis_MD,
		Quantis_Plus,
		Altis_Plus,
		Fortis_Plus,
		IQ_X,
		Titanium,
		Astral,
		Isora_480,
		Isora_240,
		Isora_120,
		Quantiva_MD
	}
}
