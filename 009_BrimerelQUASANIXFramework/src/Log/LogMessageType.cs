namespace Brimerel.QUASANIX.Framework.Log
{
    /// <summary>
    /// LogMessageType represents various log severities levels supported.
    /// </summary>
    public enum LogMessageType
    {
        /// <summary>
        /// Identifies a log Error that need immediate attention.
        /// </summary>
        Error,
        /// <summary>
        /// Identifies a log aberration, does not disturb operation, yet serves as a warning.
        /// </summary>
        Warning,
        /// <summary>
        /// Identifies notable but inconsequential event.
        /// </summary>
        Information,
        /// <summary>
        /// Identifies detailed informational messages for software development use.
        /// </summary>
        Debug,
        /// <summary>
        /// Identifies messages in support of user software experimentation.
        /// </summary>
        Trace // Verbose
    }
}
