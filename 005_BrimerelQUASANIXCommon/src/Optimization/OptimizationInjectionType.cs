namespace Brimerel.QUASANIX.Common.Optimization
{
    /// <summary>
    /// Defines the injection type to be used in optimization task
    /// </summary>
    public enum OptimizationInjectionType
    {
        /// <summary>
        /// Hamilton syringe
        /// </summary>
        Syringe, 
        
        /// <summary>
        /// Auto sampler injection type
        /// </summary>
        AutoSampler,
        
        /// <summary>
        /// Paper Spray
        /// </summary>
        PaperSpray
    }
}
