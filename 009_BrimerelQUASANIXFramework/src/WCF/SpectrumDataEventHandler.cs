using Brimerel.QUASANIX.Framework.Spectrum;

namespace Brimerel.QUASANIX.Framework.WCF
{
    /// <summary>
    /// Spectrum event data.
    /// </summary>
    /// <param name="specData">The spectrum event data.</param>
    public delegate void SpectrumDataEventHandler( SpectrumEventData specData );
}
