using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.Ursa
{
	/// <summary>
	/// Indicates the type of the plate
	/// </summary>
	[DataContract]
	public enum UrsaPlateType
	{
		/// <summary>
		/// Calibration is zero, so an unset plate type reads as Calibration.
		/// </summary>
		[EnumMember]
		Calibration = 0,
		[EnumMember]
		Sample = 1,
		[EnumMember]
		Optimization = 2
	};
}
