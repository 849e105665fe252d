namespace Brimerel.QUASANIX.Common.Log.DiskCleanerUtil
{
    /// <summary>
    /// Keeps the disk usage of files matching the added search patterns under a per-directory
    /// maximum.
    /// </summary>
    internal interface IDiskCleaner
    {
        /// <summary>
        /// Adds a file search pattern to target files
        /// </summary>
        /// <param name="searchPattern">A file search pattern eg *_Log.txt</param>
        void AddFileSearchPattern(string searchPattern, string directoryName);

        /// <summary>
        /// Gets the current size of the current file set
        /// </summary>
        /// <returns>The size of the current file set</returns>
        long GetDiskUsage();

        /// <summary>
        /// Gets the current size of the file set in the given directory.
        /// </summary>
        long GetDiskUsage(string directoryName);

        /// <summary>
        /// Sets the maximum allowed size of the file set
        /// </summary>
        /// <param name="maxSize">The maximum disk usage</param>
        void SetMaxUsageSize(string directoryName, long maxSize);

        /// <summary>
        /// Cleans the target output directory so that disk usage
        /// is below the maximum disk usage value
        /// </summary>
        void CleanDisk();

        /// <summary>
        /// Cleans the given directory so its usage falls below the maximum set for it with
        /// SetMaxUsageSize.
        /// </summary>
        void CleanDisk(string directoryName);
    }
}
