namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Specifies the data type of axis
    /// </summary>
    public enum AxisDataType
    {
        /// <summary>
        /// Specifies that the data type is numeric
        /// </summary>
        Numeric,
        /// <summary>
        /// Specifies that the data type is a datetime
        /// </summary>
        DateTime
    }
}
