namespace Brimerel.QUASANIX.Common.Config
{
    /// <summary>
    /// Number of peripherals of each kind
    /// </summary>
    public struct PeripheralConsts
    {
        /// <summary>
        /// Total number of turbo pumps
        /// </summary>
        public const int TOTAL_TURBOS = 5;

        /// <summary>
        /// Total number of divert valves
        /// </summary>
        public const int TOTAL_DIVERT_VAVLES = 2;

        /// <summary>
        /// Total number of syringe pumps
        /// </summary>
        public const int TOTAL_SYRINGE = 1;
    }
}
