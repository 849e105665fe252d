namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Defines the position of a legend to display.
    /// </summary>
    public enum LegendLocations
    {
        /// <summary>
        /// sets the legend automatically to best place.
        /// </summary>
        Any,

        /// <summary>
        /// sets the legend position to top-right.
        /// </summary>
        TopRight,

        /// <summary>
        /// sets the legend position to top-left.
        /// </summary>
        TopLeft,

        /// <summary>
        /// sets the legend position to bottom-left.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// sets the legend position to bottom-right.
        /// </summary>
        BottomRight
    }
}
