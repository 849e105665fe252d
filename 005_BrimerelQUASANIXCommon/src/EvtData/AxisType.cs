namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Specifies the display type of the axis
    /// </summary>
    public enum AxisType
    {
        /// <summary>
        /// On a linear scale
        /// </summary>
        Linear,
        /// <summary>
        /// On a logarithmic scale
        /// </summary>
        Logarithmic
    }
}
