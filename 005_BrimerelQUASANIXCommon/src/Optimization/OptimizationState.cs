namespace Brimerel.QUASANIX.Common.Optimization
{
    /// <summary>
    /// Defines the various states of the optimization card
    /// </summary>
    public enum OptimizationState
    {
        /// <summary>
        /// Provides the status of the operation that was successful
        /// </summary>
        Success,
        
        /// <summary>
        /// Provides the status of the operation that is still in process 
        /// </summary>
        InProcess,
        
        /// <summary>
        /// Provides the status of the operation that is queued 
        /// </summary>
        Queued,
        
        /// <summary>
        /// Provides the status of the operation that is cancelled 
        /// </summary>
        Cancelled,

        /// <summary>
        /// Provides the status of the operation that failed
        /// </summary>
        Failed
    }
}
