namespace Brimerel.QUASANIX.Common.Optimization
{
    /// <summary>
    /// Defines system settings that should be used in optimization task
    /// </summary>
    public enum OptimizationSystemSettingsType
    {
        /// <summary>
        /// Use the currently applied system settings values
        /// </summary>
        CurrentlyApplied, 
        
        /// <summary>
        /// Use the system settings values provided in the method template
        /// </summary>
        FromMethodTemplate, 
        
        /// <summary>
        /// Define the system settings values by user
        /// </summary>
        DefineSettings
    }
}
