namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Specifies the type of graphical representation for a trace
    /// </summary>
    public enum TraceType
    {
        /// <summary>
        /// Specifies the trace is represented by a line, interconnecting data points
        /// </summary>
        Line,

        /// <summary>
        /// Specifies the trace is represented by markers where data points are
        /// </summary>
        Scatter,

        /// <summary>
        /// Specifies the trace is represented by a line, interconnecting data points
        ///  and markers showing where the data points are
        /// </summary>
        LineWithErrorBars,

        /// <summary>
        /// Specifies the trace is represented by markers where data points are and
        /// error bars starting from each data point extending in a horizontal or vertical direction
        /// </summary>
        ScatterWithErrorBars,

        /// <summary>
        /// Specifies the trace is represented by bars
        /// </summary>
        Bar
    }
}
