namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Enumerates the severity of an event.
    /// </summary>
    public enum Severity
    {
        /// <summary>
        /// Event severity is info.
        /// </summary>
        Info,

        /// <summary>
        /// Event severity is warning.
        /// </summary>
        Warning,

        /// <summary>
        /// Event severity is error.
        /// </summary>
        Error
    }
}
