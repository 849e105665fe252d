namespace Brimerel.QUASANIX.Framework.MEF
{
    /// <summary>
    /// Execution priority.
    /// </summary>
    public enum ExecutionPriority
    {
        /// <summary>
        /// Lowest priority.
        /// </summary>
        Lowest,
        /// <summary>
        /// Below normal.
        /// </summary>
        BelowNormal,
        /// <summary>
        /// Normal.
        /// </summary>
        Normal,
        /// <summary>
        /// Above normal.
        /// </summary>
        AboveNormal,
        /// <summary>
        /// Highest priority.
        /// </summary>
        Highest
    }
}
