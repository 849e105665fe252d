/*
 * Enums for sequence settings; eIsolationMode is stored as a byte.
 */
namespace Brimerel.QUASANIX.Common.Config
{
	public enum eMaxITType
	{
		Auto,
		Custom,
		Dynamic
	}

	public enum eOrbitrapResolution
	{
		R15 = 1,
		/// <summary>
		/// R30 takes 2 by following R15, and values don't rise with the number in the name: R50 is
		/// 7 and R7 is 8.
		/// </summary>
		R30,
		R50 = 7,
		R60 = 3,
		R120 = 4,
		R240 = 5,
		R500 = 6,
		R7 = 8,
		R1M = 9,
		R22 = 10,
		R90 = 11,
		R75 = 12
	}

	public enum eIsolationMode : byte
	{
		IonTrap,
		Quadrupole
	}
}
