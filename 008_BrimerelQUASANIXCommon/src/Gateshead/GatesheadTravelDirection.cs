namespace Brimerel.QUASANIX.Common.Gateshead
{
    /// <summary>
    ///     Direction of travel of the Gateshead system.
    /// </summary>
    public enum GatesheadTravelDirection : int
    {
        /// <summary>
        /// Backward is 0 and Forward is 1, so a zero or default value means Backward.
        /// </summary>
        Backward = 0,
        /// <summary>
        /// Any value other than 0 or 1 is not a named direction.
        /// </summary>
        Forward = 1
    }
}
