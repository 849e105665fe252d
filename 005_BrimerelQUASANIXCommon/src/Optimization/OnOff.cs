namespace Brimerel.QUASANIX.Common.Optimization
{
    /// <summary>
    /// Used to display On/Off for boolean parameters in optimization card/task result views.
    /// </summary>
    public enum OnOff
    {
        /// <summary>
        /// Boolean parameter false value.
        /// </summary>
        Off,
        
        /// <summary>
        /// Boolean parameter true value.
        /// </summary>
        On 
    }
}
