namespace Brimerel.QUASANIX.Common.Log.LoggerFacade
{
    /// <summary>
    /// Defines the levels used to filter log messages.
    /// </summary>
    public enum FilterLevels
    {
        /// <summary>
        /// Levels rise in severity from Trace to Fatal; All and Off are the two ends.
        /// </summary>
        All = 0,
        Trace = 1,
        Debug = 2,
        Info = 3,
        Warn = 4,
        Error = 5,
        Fatal = 6,
        Off = 7
    }
}
