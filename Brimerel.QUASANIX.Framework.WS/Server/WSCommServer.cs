using System;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Spectrum;
using Brimerel.QUASANIX.Framework.WCF;
using Brimerel.QUASANIX.Framework.WCF.Server;

namespace Brimerel.QUASANIX.Framework.WS.Server
{
    /// <summary>
    /// Serves one client of a client-type server (QUASANIXClient.StartService): the events the
    /// client subscribed to go out on its channel.
    /// </summary>
    internal sealed class WSCommServer : QUASANIXCommServer
    {
        private readonly WSChannel _channel;

        public WSCommServer(WSChannel channel)
        {
            _channel = channel;
        }

        protected override bool HasCallback => true;

        protected override void CallOnEvent(EventData data)
        {
            _channel.Notify(nameof(ITNGCommEvent.OnEvent), data);
        }

        protected override void CleanupAfterDisconnect()
        {
            base.CleanupAfterDisconnect();
            TNGWSServer.CloseChannel(_channel);
        }

        /// <summary>
        /// The socket ended without a Disconnect call: the client is dropped as on a fault.
        /// </summary>
        internal void ConnectionLost()
        {
            CommunicationFaulted(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Serves one client of the instrument server (QUASANIXServer.StartService): events, spectra,
    /// sessions and exclusive access; a disconnect releases the client's session and access.
    /// </summary>
    internal sealed class WSInstCommServer : QUASANIXInstCommServer
    {
        private readonly WSChannel _channel;

        public WSInstCommServer(WSChannel channel)
        {
            _channel = channel;
        }

        protected override bool HasCallback => true;

        protected override void CallOnEvent(EventData data)
        {
            _channel.Notify(nameof(ITNGCommEvent.OnEvent), data);
        }

        /// <summary>
        /// A scan goes out in the parts a client assembles: header, data parts, filter string and
        /// the trailer that completes it.
        /// </summary>
        protected override void CallOnSpectrum(SpectrumEventData data)
        {
            _channel.Notify(nameof(ITNGInstCommEvent.OnSpecHeader), data.Header);
            data.Data.ForEach(o => _channel.Notify(nameof(ITNGInstCommEvent.OnSpecXYData), o));
            _channel.Notify(nameof(ITNGInstCommEvent.OnSpecFilterString), data.FilterString);
            _channel.Notify(nameof(ITNGInstCommEvent.OnSpecTrailer), data.Trailer);
        }

        protected override void CleanupAfterDisconnect()
        {
            base.CleanupAfterDisconnect();
            TNGWSServer.CloseChannel(_channel);
        }

        internal void ConnectionLost()
        {
            CommunicationFaulted(this, EventArgs.Empty);
        }
    }
}
