namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Specifies a maker type
    /// </summary>
    public enum MarkerType
    {
        /// <summary>
        /// Specifies no marker is shown on the plot
        /// </summary>
        None,
        /// <summary>
        /// Specifies a cross shaped marker shown on the plot
        /// </summary>
        Cross,
        /// <summary>
        /// Specifes a ellipse (circle) shaped marker shown on the plot
        /// </summary>
        Ellipse,
        /// <summary>
        /// Specifies a square shaped marker shown on the plot
        /// </summary>
        Square,
        /// <summary>
        /// Specifies a triangle shaped marker shown on the plot
        /// </summary>
        Triangle
    }
}
