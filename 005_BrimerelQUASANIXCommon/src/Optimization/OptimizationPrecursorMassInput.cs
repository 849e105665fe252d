namespace Brimerel.QUASANIX.Common.Optimization
{
    /// <summary>
    /// Defines the input mode to set precursor mass to be used in optimization task
    /// </summary>
    public enum OptimizationPrecursorMassInput
    {
        /// <summary>
        /// Allows to set the precursor mass directly
        /// </summary>
        Precursor, 

        /// <summary>
        /// Allows to set the Formula, Charge and (Molecular Weight)
        /// </summary>
        FormulaMolecularWeight
    }
}
