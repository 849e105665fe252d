namespace Brimerel.QUASANIX.Common.FeatureSupport
{
    /// <summary>
    /// Enumerates available features of QUASANIX.
    /// </summary>
    public enum QUASANIXFeature
    {
        /// <summary>
        /// Not a feature.
        /// </summary>
        None,

        /// <summary>
        /// Support title for the Paper Spray source of Orbitrap QUASANIX.
        /// </summary>
        PaperSpray,

        /// <summary>
        /// Support title for the QUASANIX Gateshead.
        /// </summary>
        Gateshead,

        /// <summary>
        /// UVPD module on the QUASANIX
        /// </summary>
        /// <remarks>
        /// This option will be used for the UVPD Module on the Fusion Eclipse and Lumos
        /// </remarks>
        UVPD,
    }
}
