namespace Brimerel.QUASANIX.Common.Optimization
{
    /// <summary>
    /// Defines the product ion input type required for MS2 optimization task
    /// </summary>
    public enum OptimizationProductIonType
    {
        /// <summary>
        /// None of the product ion values are known
        /// </summary>
        Unknown,

        /// <summary>
        /// One or more product ion values are known
        /// </summary>
        Known
    }
}
