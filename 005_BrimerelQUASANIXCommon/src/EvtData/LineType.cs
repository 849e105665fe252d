namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Defines the line dash style.
    /// </summary>
    public enum LineType
    {
        /// <summary>
        /// Solid dash style
        /// </summary>
        Solid,
        /// <summary>
        /// Dot dash style
        /// </summary>
        Dot,
        /// <summary>
        /// Dash dash style
        /// </summary>
        Dash,
        /// <summary>
        /// Dash dot dash style
        /// </summary>
        DashDot,
        /// <summary>
        /// Dash dot dot dash style
        /// </summary>
        DashDotDot,
        /// <summary>
        /// Long dash dash style
        /// </summary>
        LongDash,
        /// <summary>
        /// Long dash dot dash style
        /// </summary>
        LongDashDot,
        /// <summary>
        /// Long dash dot dot dash style
        /// </summary>
        LongDashDotDot,
    }
}
