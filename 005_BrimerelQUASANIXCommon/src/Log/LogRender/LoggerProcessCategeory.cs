namespace Brimerel.QUASANIX.Common.Log.LogRender
{
    /// <summary>
    /// Categorizes log lines by the process instance that wrote them.
    /// </summary>
    public enum LoggerProcessCategeory
    {
        /// <summary>
        /// Data System logger to categerize log lines from data system instance
        /// </summary>
        DataSystem = 0,

        /// <summary>
        /// Firmware logger to categerize log lines from firware instance.
        /// </summary>
        Firmware = 1
    };
}
