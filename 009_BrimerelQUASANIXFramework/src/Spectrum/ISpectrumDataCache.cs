namespace Brimerel.QUASANIX.Framework.Spectrum
{
    /// <summary>
    /// Interface for spectrum data cache &amp; provider.
    /// </summary>
    public interface ISpectrumDataCache
    {
        /// <summary>
        /// Returns the overall latest scan available in Cache, cached scan data might be restarted
        /// on new start acq commands or conditions.
        /// </summary>
        int LatestScanNo { get; }

        /// <summary>
        /// Provides the cache count. May be smaller than the number of scans actually acquired, if only
        /// a certain number of spectra can be cached.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Reset the cached data store. This is called on new start acquisition
        /// and can also be called by a service whenver end of file is reached.
        /// </summary>
        void Reset();

        /// <summary>
        /// Adds the latest spectrum data to the cache
        /// </summary>
        /// <param name="sd">latest spectrum data</param>
        void AddLatestScanData(SpectrumEventData sd);

        /// <summary>
        /// Returns the spectrum data if cached, the data is removed for the cache,
        /// if no data is cached for the scanNo, returns null
        /// </summary>
        /// <param name="scanNo">requested scan number to be removed from the cache</param>
        /// <returns>Requested spectrum data, null if no data is cached for the scanNo</returns>
        SpectrumEventData RemoveScanData(int scanNo);
    }
}
