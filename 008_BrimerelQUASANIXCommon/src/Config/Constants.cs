/*
 * Enumerations for calibration, power and laser status, analyzers, activation, polarity, and scan
 * types, rates and modes. Many members carry a [Description] from System.ComponentModel. Most
 * enums marked [DataContract] tag their members with [EnumMember]. Several values are fixed or
 * skip ahead, so enums with alike member names may not share numbers and should be converted by
 * name rather than cast.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Config
{
	public enum eCalibrationType
	{
		[Description("Mass")]
		Mass = 0,
		[Description("Mass and System")]
		MassAndSystem = 1,
		[Description("One-Point Mass")]
		OnePointMass = 2,
		[Description("Customized Mass")]
		CustomizedMass = 3,
	}

	public enum eCalibrationMode
	{
		[Description("Check")]
		Check = 0,
		[Description("CheckAndCalibrate")]
		CheckAndCalibrateIfRequired = 1,
		[Description("Calibrate")]
		Calibrate = 2,
	}

	public enum eFilamentPowerStatus
	{
		[Description("Off")]
		Off = 0,
		[Description("On")]
		On = 1,
		[Description("Unknown")]
		Unknown = 2
	}

	/// <summary>
	/// Off, On and Unknown start at 5 here, as 5, 6 and 7, not at 0 as in eFilamentPowerStatus, so
	/// a value of one enum can't be cast to the other.
	/// </summary>
	public enum eUVPDLaserPowerStatus
	{
		[Description("Off")]
		Off = 5,
		[Description("On")]
		On = 6,
		[Description("Unknown")]
		Unknown = 7
	}

	public enum eUVPDLaserStatus
	{
		[Description("Disconnected")]
		Disconnected = 0,
		[Description("Not Ready")]
		NotReady = 1,
		[Description("Standby")]
		Standby = 2,
		[Description("Ready")]
		Ready = 3,
		[Description("Error")]
		Error = 4
	}

	public enum eCalGasStatus
	{
		[Description("Off")]
		Off = 0,
		[Description("EI")]
		EI = 1,
		[Description("CI")]
		CI = 2
	}

	public enum eAnalyzer
	{
		eAnalyzer_LT = 0,
		eAnalyzer_FT = 1,
		eAnalyzer_TQ = 2,
		eAnalyzer_TOF = 3,
		eAnalyzer_FT2 = 4
	}

	public enum eEnhancedResolutionMode
	{
		[Description("Off")]
		Off = 0,
		[Description("Full Scan")]
		FullScanRange = 1,
		[Description("All TMT Reagents")]
		On = 2
	}

	public enum eAGCTargetType
	{
		[Description("Standard")]
		Standard = 0,
		[Description("Custom")]
		Custom = 1
	}

	[DataContract]
	public enum eCalMixType
	{
		[EnumMember]
		[Description("Polytyrosine")]
		HYP_POLYTYROSINE = 0,
		[EnumMember]
		[Description("EMRS")]
		HYP_UNIVERSALCALMIX = 1,
		[EnumMember]
		[Description("MassDacSetPoints")]
		CA_MASSDACSETPOINTS = 2,
		[EnumMember]
		[Description("Universal")]
		CA_UNIVERSAL = 3
	}

	[DataContract]
	public enum eCalSourceType
	{
		[EnumMember]
		[Description("Calvin")]
		Calvin = 0,
		[EnumMember]
		[Description("Other")]
		Other = 1
	}

	[DataContract]
	public enum eGasInletBore
	{
		Letterbox = 0,
		RoundBore = 1,
		/// <summary>
		/// Standard and Large carry no value, so they follow RoundBore as 2 and 3.
		/// </summary>
		Standard,
		Large
	}

	[DataContract]
	public enum eActivationType
	{
		/// <summary>
		/// Invalid and Unknown both equal -1, START shares 0 with CID, and STOP shares 6 with UVPD,
		/// so turning a value into its name may give either alias, and comparisons can't tell the
		/// aliases apart.
		/// </summary>
		[EnumMember]
		[Description("Invalid")]
		Invalid = -1,
		[EnumMember]
		[Description("Unknown")]
		Unknown = -1,
		[EnumMember]
		[Description("CID")]
		CID = 0,
		[EnumMember]
		[Description("PQD")]
		PQD = 1,
		[EnumMember]
		[Description("HCD")]
		HCD = 2,
		[EnumMember]
		[Description("ETD")]
		ETD = 3,
		[EnumMember]
		[Description("ETD_HCD")]
		ETD_HCD = 4,
		[EnumMember]
		[Description("PTR")]
		PTR = 5,
		[EnumMember]
		[Description("UVPD")]
		UVPD = 6,
		[EnumMember]
		[Description("START")]
		START = 0,
		[EnumMember]
		[Description("STOP")]
		STOP = 6
	}

	/// <summary>
	/// CID is 0 and HCD is 1 here, while HCD is 2 in eActivationType, so convert between the two by
	/// name.
	/// </summary>
	[DataContract]
	public enum eSupplementalActivationType
	{
		[EnumMember]
		[Description("CID")]
		CID,
		[EnumMember]
		[Description("HCD")]
		HCD
	}

	public enum eDataMode
	{
		[Description("Centroid")]
		Centroid,
		[Description("Profile")]
		Profile
	}

	public enum eSIMScanOption
	{
		[Description("Scan Rate")]
		UseScanRate,
		[Description("Dwell Time")]
		UseDwellTime
	}

	public enum eCollisionEnergyMode
	{
		Fixed,
		Stepped
	}

	public enum eCollisionEnergyType
	{
		Absolute,
		Normalized
	}

	public enum eSampleDelivery
	{
		[Description("Infusion")]
		Infusion,
		[Description("Injection")]
		Injection
	}

	public enum ePolarity
	{
		[Description("Positive")]
		Positive,
		[Description("Negative")]
		Negative
	}

	/// <summary>
	/// Positive and Negative keep 0 and 1 as in ePolarity, so an ePolarity value cast to this enum
	/// keeps its meaning; Both adds 2.
	/// </summary>
	public enum eTristatePolarity
	{
		[Description("Positive")]
		Positive,
		[Description("Negative")]
		Negative,
		[Description("Both")]
		Both
	}

	/// <summary>
	/// Ranges start at 1, so NUM_MASSRANGE, at 4, is one past the highest range, and 0 matches no
	/// member.
	/// </summary>
	public enum eAcqMassRange
	{
		MR_Normal = 1,
		MR_High = 2,
		MR_Low = 3,
		NUM_MASSRANGE = 4
	}

	public enum eScanType
	{
		[Description("Full")]
		ST_Full,
		[Description("SIM")]
		ST_SIM,
		[Description("SRM")]
		ST_SRM,
		[Description("MSN")]
		ST_MSN,
		[Description("DAC")]
		ST_DAC,
		[Description("ZOOM")]
		ST_ZOOM,
		/// <summary>
		/// The first six members take 0 to 5 by position. ST_ViewReagent and ST_DIA fill 6 and 7
		/// even though they are listed after 10 and 20, and of the four fixed members only ST_DIA
		/// has a Description.
		/// </summary>
		ST_Debug = 10,
		ST_FTNoise = 20,
		ST_ViewReagent = 6,
		[Description("DIA")]
		ST_DIA = 7
	}

	public enum eScanMode
	{
		SM_CurrentMode = -1,
		SM_Q1MS,
		SM_Q3MS,
		SM_Parent,
		SM_Products,
		SM_NeutralLoss
	}

	public enum eScanSubType
	{
		None,
		ProductIon,
		SRM
	}

	public enum eScanRate
	{
		[Description("Normal")]
		SR_Normal = 1,
		[Description("Super Normal")]
		SR_SuperNormal,
		[Description("Enhanced")]
		SR_Enhanced,
		[Description("Zoom")]
		SR_Zoom,
		[Description("U Zoom")]
		SR_UZoom,
		[Description("AGC")]
		SR_AGC,
		[Description("HM Normal")]
		SR_HM_Normal,
		[Description("HM Zoom")]
		SR_HM_Zoom,
		[Description("HM AGC")]
		SR_HM_AGC,
		/// <summary>
		/// The first nine rates run 1 to 9. From here the values jump to 50 and count on, so the
		/// number in a name is not its value: SR_1000 is 56 and SR_15000 is 59.
		/// </summary>
		[Description("5")]
		SR_5 = 50,
		[Description("10")]
		SR_10,
		[Description("50")]
		SR_50,
		[Description("100")]
		SR_100,
		[Description("250")]
		SR_250,
		[Description("500")]
		SR_500,
		[Description("1000")]
		SR_1000,
		[Description("2500")]
		SR_2500,
		[Description("5000")]
		SR_5000,
		[Description("15000")]
		SR_15000
	}

	public enum eScanRangeMode
	{
		Auto,
		DefineFirstMass,
		DefineMZRange,
		AutoExtended
	}
}
