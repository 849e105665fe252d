using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.WCF
{
    /// <summary>
    /// Interface to handle events from the instrument or the server to the client or emulator.
    /// </summary>
    public interface ITNGCommEvent
    {
        /// <summary>
        /// Client or emulator callback to implement to receive relevant data events.
        /// </summary>
        /// <remarks>
        /// If a client is in a sleep mode, or network disconnects etc., the client will not be asynchronously notified
        /// of the events on the channel. In such cases, a client can explictly poll for data using current and existing channels, or
        /// unsubscrbe from existing events and resubscibe again if needed, etc.
        /// </remarks>
        void OnEvent(EventData eventData);
    }
}
