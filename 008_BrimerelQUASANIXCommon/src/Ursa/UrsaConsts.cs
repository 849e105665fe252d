namespace Brimerel.QUASANIX.Common.Ursa
{
	/// <summary>
	/// Class containing constant values.
	/// </summary>
	public static class UrsaConsts
	{
		/// <summary>
		/// Minimum number of Sample re-wettings..
		/// </summary>
		public const int MinNoOfSampleRewettings = 0;

		/// <summary>
		/// Minimum number of Solvent Sprays.
		/// </summary>
		public const int MinNoOfSpraySolvents = 0;

		/// <summary>
		/// Maximum number of Sample re-wettings..
		/// </summary>
		public const int MaxNoOfSampleRewettings = 3;

		/// <summary>
		/// Maximum number of Solvent Sprays.
		/// </summary>
		public const int MaxNoOfSpraySolvents = 30;

		/// <summary>
		/// Sample Re-wetting Volume.
		/// </summary>
		public const int SampleRewettingVolume = 10;

		/// <summary>
		/// Solvent Spray Volume.
		/// </summary>
		public const int SpraySolventVolume = 10;
	}
}
