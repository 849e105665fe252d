namespace Brimerel.QUASANIX.Global
{
	/// <summary>
	/// This interface handles the Start point and
	/// the difference between raw data comparison.
	/// </summary>
	public interface IVICFR21Part11_I
	{
		/// <summary>
		/// Sets the start reference point to the current position.
		/// </summary>
		void SetStartPoint();

        /// <summary>
        /// Produces the differences between reference and current by counting the records
        /// in each table.
        /// </summary>
        /// <param name="databasePath">Path of the database containing the temp. 
        /// counts tables</param>
        /// <param name="resetStartPoint">bool indicating whether the difference
        /// was generated in a reset situation or not</param>
        void ProduceDifferences(ref string databasePath, bool resetStartPoint);
	}
}
