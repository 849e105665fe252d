using Brimerel.QUASANIX.Framework.Spectrum;

namespace Brimerel.QUASANIX.Framework.WCF
{
    /// <summary>
    /// Instrument client communication callback interface.
    /// </summary>
    public interface ITNGInstCommEvent : ITNGCommEvent
    {
        /// <summary>
        /// Callback used to notify connected clients of shutdown of instrument server.
        /// </summary>
        void OnShutdown();

        /// <summary>
        /// Callback for Spectrum header event data. If clients are recovering from network issues, this event may not 
        /// recieve this event. Any client is expected to detect failure to communicate and than OmsCommunication.SubscribeSpectrum from 
        /// current or another channel to continue communication without any data loss.
        /// </summary>
        void OnSpecHeader(SpectrumHeader header);

        /// <summary>
        /// Callback for Spectrum Trailer Extra data. If clients are recovering from network issues, this event may not 
        /// recieve this event. Any client is expected to detect failure to communicate and than OmsCommunication.SubscribeSpectrum from 
        /// current or another channel to continue communication without any data loss.
        /// </summary>
        void OnSpecTrailer(SpectrumTrailer trailer);

        /// <summary>
        /// Callback for Spectrum XY data Parts
        /// </summary>
        void OnSpecXYData(SpectrumXYDataParts xyDataParts);

        /// <summary>
        /// Callback for FilterString
        /// </summary>
        void OnSpecFilterString(string filterString);
    }
}
