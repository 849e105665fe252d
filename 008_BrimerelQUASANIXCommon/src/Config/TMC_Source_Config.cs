/*
 * Data-contract enums for an instrument's edition label and CPU board type. Every member carries
 * [EnumMember], so each can pass through the data-contract serializer.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Config
{
	[DataContract]
	public enum eInstrumentLabel
	{
		[EnumMember]
		[Description("No Label")]
		eInstrumentLabel_None = -1,
		[EnumMember]
		[Description("BioPharma Edition")]
		eInstrumentLabel_Ascend_Biopharma = 0,
		[EnumMember]
		[Description("MultiOmics Edition")]
		eInstrumentLabel_Ascend_Omics = 1,
		[EnumMember]
		[Description("Structural Biology Edition")]
		eInstrumentLabel_Ascend_SnF = 2,
		/// <summary>
		/// Unknown follows the explicit 2 and so takes 3; None is -1, not 0.
		/// </summary>
		[EnumMember]
		[Description("Unknown")]
		Unknown
	}

	[DataContract]
	public enum eCPUBoardType
	{
		[EnumMember]
		[Description("P2020 CPU Board Type")]
		eCPUBoardType_P2020,
		[EnumMember]
		[Description("X86 CPU Board Type")]
		eCPUBoardType_X86
	}
}
