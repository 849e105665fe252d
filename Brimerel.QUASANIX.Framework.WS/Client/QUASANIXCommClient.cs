/*
 * Connects a framework client over WebSockets to one instrument server and any number of
 * client-type servers, keeping one Endpoint per configured connection in _endpoints, with the
 * instrument server always first. Connect looks up the entries. ConnectAll then opens a socket and
 * a WSChannel for each one, starts its receive loop, registers this client and renews the
 * remembered subscriptions. Calls are routed by client type through EndpointOf, and what the
 * servers push arrives through OnCall and goes to the base class handlers. When a receive loop
 * ends without Disconnect, OnClosed drops every connection and Reconnect retries ConnectAll until
 * it succeeds or _reconnect is cleared; _lock guards the endpoint list and the connection flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Runtime.Serialization;
using System.Threading;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Configuration;
using Brimerel.QUASANIX.Framework.DataStore;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.Exceptions;
using Brimerel.QUASANIX.Framework.Log;
using Brimerel.QUASANIX.Framework.MessageQueue;
using Brimerel.QUASANIX.Framework.Spectrum;
using Brimerel.QUASANIX.Framework.WCF;

namespace Brimerel.QUASANIX.Framework.WS.Client
{
    /// <summary>
    /// The framework's WebSocket client. Connect opens the FrameworkSettings client entry whose
    /// serverUri is the server endpoint name (the instrument server), and one for each client
    /// endpoint name (client-type servers); calls go to the server, or to the client type a
    /// command or subscription names, and the events pushed back go to the base's OnEvent.
    /// </summary>
    public class QUASANIXCommClient : Brimerel.QUASANIX.Framework.WCF.Client.QUASANIXCommClient
    {
        /// <summary>
        /// Pause between two failed attempts in Reconnect; the lock is released during it, so
        /// Disconnect can stop the loop.
        /// </summary>
        private static readonly TimeSpan ReconnectInterval = TimeSpan.FromSeconds(1);

        /// <summary>
        /// One configured connection; ClientType is null for the instrument server.
        /// </summary>
        private sealed class Endpoint
        {
            public ClientConfigurationElement Config;
            /// <summary>
            /// Null before the first connect and after Disconnect or a failed ConnectAll;
            /// EndpointOf refuses an endpoint without a channel, and OnClosed compares against it
            /// to tell a current connection from an ended one.
            /// </summary>
            public WSChannel Channel;
            /// <summary>
            /// Filled by asking the endpoint's GetClientType in Connect(ClientType); the first
            /// endpoint never gets one, which is how Disconnect(bool) skips it when reporting
            /// disconnected client types.
            /// </summary>
            public ClientType ClientType;
            /// <summary>
            /// Data types subscribed through this endpoint, kept so ConnectAll can subscribe them
            /// again after a reconnect; guarded by _lock.
            /// </summary>
            public List<DataType> Subscriptions = new List<DataType>();
        }

        private readonly object _lock = new object();
        private List<Endpoint> _endpoints = new List<Endpoint>();
        private DataContractResolver _dataContractResolver;
        /// <summary>
        /// Set from Connect's argument and cleared by Disconnect(); Reconnect keeps trying only
        /// while it is true.
        /// </summary>
        private bool _reconnect;
        /// <summary>
        /// Outlives reconnects, so ConnectAll renews the spectrum subscription on the instrument
        /// server.
        /// </summary>
        private bool _spectrumSubscribed;
        /// <summary>
        /// True only after ConnectAll finishes without error; Disconnect(bool) clears it first, so
        /// it acts once per connection, and Reconnect stops when it is already true.
        /// </summary>
        private bool _connected;

        public QUASANIXCommClient(ClientType clientType, IEventService eventService, IMessageQueue<EventData> fromServerMessageQueue, IClientDataStore clientDataStore)
            : base(clientType, eventService, fromServerMessageQueue, clientDataStore)
        {
        }

        public override void Connect(string quasanixServerEndpointConfigurationName, System.Configuration.Configuration config, bool reconnect, DataContractResolver dataContractResolver, params string[] quasanixClientsEndpointConfigurationNames)
        {
            if (config == null)
                throw new ArgumentNullException(nameof(config));

            // A missing section or client list gives an empty list, so every name then fails the
            // lookup below.
            var entries = (config.Sections[FrameworkConfigurationSection.SectionName] as FrameworkConfigurationSection)?.Client?.Cast<ClientConfigurationElement>().ToList()
                ?? new List<ClientConfigurationElement>();
            // The order sets the routing: index 0 is the instrument server, and EndpointOf
            // searches client types only from index 1 on.
            var names = new[] { quasanixServerEndpointConfigurationName }.Concat(quasanixClientsEndpointConfigurationNames ?? new string[0]);
            // ToList runs every lookup here, so an unknown name throws before the current
            // endpoints are replaced; the entry found by its serverUri is also the address
            // ConnectAll opens.
            var endpoints = names.Select(name => new Endpoint
            {
                Config = entries.FirstOrDefault(o => o.ServerUri == name)
                    ?? throw new QUASANIXFrameworkException("No FrameworkSettings client entry with serverUri '" + name + "'."),
            }).ToList();

            lock (_lock)
            {
                // New Endpoint objects start with no subscriptions, so only reconnects of this
                // same list renew earlier ones.
                _endpoints = endpoints;
                _dataContractResolver = dataContractResolver;
                _reconnect = reconnect;
                // A failure here reaches the caller and starts no retry loop, since Reconnect is
                // entered only from OnClosed.
                ConnectAll();
            }
        }

        public override ClientIdentifier Connect(ClientType clientType)
        {
            // The calls below need each endpoint's channel, so this overload works only after
            // ConnectAll has opened them.
            base.Connect(clientType);

            // The ClientID comes from the instrument server alone; what the client-type servers
            // return for Connect is not kept.
            ClientID = (ClientIdentifier)Server.Channel.Call(nameof(ITNGComm.Connect), ClientTypeOf(Server, clientType));
            foreach (var endpoint in _endpoints.Skip(1))
            {
                endpoint.Channel.Call(nameof(ITNGComm.Connect), ClientTypeOf(endpoint, clientType));
                // EndpointOf matches this reported type later, so commands and subscriptions for
                // it fail until this call has returned.
                endpoint.ClientType = (ClientType)endpoint.Channel.Call(nameof(ITNGComm.GetClientType));
            }
            return ClientID;
        }

        public override void Disconnect()
        {
            lock (_lock)
            {
                // Cleared under the lock, so a Reconnect loop already running stops at its next
                // turn instead of opening the connections again.
                _reconnect = false;
            }
            Disconnect(true);
        }

        /// <summary>
        /// With disconnectFromServer the servers are told first, so they release this client's
        /// session and access at once; otherwise (server shut down, connection lost) the
        /// connections are only closed.
        /// </summary>
        protected override void Disconnect(bool disconnectFromServer)
        {
            List<(Endpoint endpoint, WSChannel channel)> open;
            lock (_lock)
            {
                // A second call, for example from OnClosed after a loss that was already handled,
                // returns here without calling the base Disconnect again.
                if (!_connected)
                {
                    return;
                }
                _connected = false;
                // The channels are detached and marked ended under the lock, so the OnClosed
                // continuations of their receive loops find a different Channel and return.
                open = _endpoints.Where(o => o.Channel != null).Select(o => (o, o.Channel)).ToList();
                open.ForEach(o => { o.endpoint.Channel = null; o.channel.Ended = true; });
            }

            foreach (var (endpoint, channel) in open)
            {
                if (disconnectFromServer && channel.IsOpen)
                {
                    try
                    {
                        // A failing farewell call is swallowed so that every remaining channel is
                        // still closed.
                        channel.Call(nameof(ITNGComm.Disconnect));
                    }
                    catch (QUASANIXFrameworkException)
                    {
                        // The server is gone already.
                    }
                }
                channel.Close();
                if (endpoint.ClientType != null)
                {
                    OnServiceClientDisconnected(endpoint.ClientType);
                }
            }
            base.Disconnect(disconnectFromServer);
        }

        public override ClientType GetClientType()
        {
            return ClientType;
        }

        public override bool IsAlive(ClientType destClientType)
        {
            try
            {
                // Any QUASANIXFrameworkException, whether from the call or from EndpointOf for a
                // client type that is not connected, answers false.
                return (bool)EndpointOf(destClientType).Channel.Call(nameof(ITNGComm.IsAlive));
            }
            catch (QUASANIXFrameworkException)
            {
                return false;
            }
        }

        public override void Subscribe(List<DataType> dataTypes, ClientType destClientType)
        {
            var endpoint = EndpointOf(destClientType);
            // The call comes first, so a subscription is recorded only if the server accepted it,
            // and a failed one is not renewed after a reconnect.
            endpoint.Channel.Call(nameof(ITNGComm.Subscribe), dataTypes);
            lock (_lock)
            {
                // Repeats add duplicate entries, which Unsubscribe removes by Type: subscribing
                // [A, B] then [B] stores [A, B, B], and unsubscribing B leaves [A].
                endpoint.Subscriptions.AddRange(dataTypes);
            }
        }

        public override void Unsubscribe(List<DataType> dataTypes, ClientType destClientType)
        {
            var endpoint = EndpointOf(destClientType);
            endpoint.Channel.Call(nameof(ITNGComm.Unsubscribe), dataTypes);
            lock (_lock)
            {
                endpoint.Subscriptions.RemoveAll(o => dataTypes.Any(t => t.Type == o.Type));
            }
            base.Unsubscribe(dataTypes, destClientType);
        }

        public override void SendCommand(CommandData command)
        {
            // A null DestinationClientType sends the command to the instrument server.
            EndpointOf(command.DestinationClientType).Channel.Call(nameof(ITNGComm.SendCommand), command);
        }

        public override SessionIdentifier StartSession(SessionType sessionType)
        {
            // Session and access calls always go to the instrument server and throw
            // NotConnectedToInstrumentServerException while it is not connected.
            return (SessionIdentifier)Server.Channel.Call(nameof(ITNGInstComm.StartSession), sessionType);
        }

        public override bool EndSession(SessionType sessionType, SessionIdentifier sessionID)
        {
            return (bool)Server.Channel.Call(nameof(ITNGInstComm.EndSession), sessionType, sessionID);
        }

        public override SessionType GetSessionInProgress()
        {
            return (SessionType)Server.Channel.Call(nameof(ITNGInstComm.GetSessionInProgress));
        }

        public override bool IsSessionInProgress(SessionType sessionType)
        {
            return (bool)Server.Channel.Call(nameof(ITNGInstComm.IsSessionInProgress), sessionType);
        }

        public override bool IsExclusiveAccessAvailable()
        {
            return (bool)Server.Channel.Call(nameof(ITNGInstComm.IsExclusiveAccessAvailable));
        }

        public override bool GetExclusiveAccess()
        {
            return (bool)Server.Channel.Call(nameof(ITNGInstComm.GetExclusiveAccess));
        }

        public override bool ReleaseExclusiveAccess()
        {
            return (bool)Server.Channel.Call(nameof(ITNGInstComm.ReleaseExclusiveAccess));
        }

        public override bool IsAccessOwner()
        {
            return (bool)Server.Channel.Call(nameof(ITNGInstComm.IsAccessOwner));
        }

        /// <summary>
        /// Asks the server's data store, not the local copy.
        /// </summary>
        public override EventData GetDataStoreData(DataType dataType)
        {
            return (EventData)Server.Channel.Call(nameof(ITNGInstComm.GetDataStoreData), dataType);
        }

        public override void SubscribeSpectrum()
        {
            Server.Channel.Call(nameof(ITNGInstComm.SubscribeSpectrum));
            // Set only after the call returns, so ConnectAll renews only a subscription the server
            // accepted.
            _spectrumSubscribed = true;
        }

        public override void UnsubscribeSpectrum()
        {
            Server.Channel.Call(nameof(ITNGInstComm.UnsubscribeSpectrum));
            _spectrumSubscribed = false;
        }

        private Endpoint Server => EndpointOf(null);

        /// <summary>
        /// The connected endpoint of a client type; null means the instrument server.
        /// </summary>
        private Endpoint EndpointOf(ClientType clientType)
        {
            // Client types are compared with == against what the endpoints reported; an empty
            // list, as before Connect, gives null and so the not-connected exception.
            var endpoint = clientType == null ? _endpoints.FirstOrDefault() : _endpoints.Skip(1).FirstOrDefault(o => o.ClientType == clientType);
            if (endpoint?.Channel == null)
            {
                if (clientType == null)
                {
                    throw new NotConnectedToInstrumentServerException();
                }
                throw new QUASANIXFrameworkException("Not connected to client type " + clientType + ".");
            }
            return endpoint;
        }

        /// <summary>
        /// The client type an entry names (clientType: an assembly-qualified type name), else the
        /// one this client was made with.
        /// </summary>
        private static ClientType ClientTypeOf(Endpoint endpoint, ClientType clientType)
        {
            var name = endpoint.Config.ClientType;
            // Type.GetType with true throws when the name cannot be resolved, the type needs a
            // public parameterless constructor, and a new instance is made on every call.
            return string.IsNullOrWhiteSpace(name) ? clientType : (ClientType)Activator.CreateInstance(Type.GetType(name, true));
        }

        /// <summary>
        /// Opens every endpoint, registers, renews the subscriptions (after a reconnect) and
        /// reports the connections. Called under _lock.
        /// </summary>
        private void ConnectAll()
        {
            try
            {
                foreach (var endpoint in _endpoints)
                {
                    var socket = new ClientWebSocket();
                    if (!string.IsNullOrEmpty(endpoint.Config.SubProtocol))
                    {
                        // The server side accepts a connection only with the subprotocol it is
                        // configured for.
                        socket.Options.AddSubProtocol(endpoint.Config.SubProtocol);
                    }
                    // The connect is cancelled after WSChannel.CallTimeout, so an unreachable
                    // endpoint makes ConnectAsync throw instead of waiting indefinitely.
                    using (var timeout = new CancellationTokenSource(WSChannel.CallTimeout))
                    {
                        socket.ConnectAsync(new Uri(endpoint.Config.ServerUri), timeout.Token).GetAwaiter().GetResult();
                    }
                    var channel = new WSChannel(socket, _dataContractResolver);
                    // Stored before the registration calls below, which reach the channel through
                    // EndpointOf.
                    endpoint.Channel = channel;
                    // When the receive loop ends for any reason, OnClosed runs; it ignores the
                    // channel once Disconnect or the cleanup below has detached it.
                    channel.ReceiveAsync(o => OnCall(channel, o)).ContinueWith(o => OnClosed(endpoint, channel));
                }

                // Registers on every endpoint; this is also where the client-type endpoints learn
                // their ClientType.
                Connect(ClientType);

                foreach (var endpoint in _endpoints.Where(o => o.Subscriptions.Count > 0))
                {
                    // Has entries only when this endpoint list has been connected before; the
                    // whole remembered list is sent in one call per endpoint.
                    endpoint.Channel.Call(nameof(ITNGComm.Subscribe), endpoint.Subscriptions.ToList());
                }
                if (_spectrumSubscribed)
                {
                    Server.Channel.Call(nameof(ITNGInstComm.SubscribeSpectrum));
                }
            }
            catch (Exception)
            {
                // Every channel opened so far is marked ended, closed and detached, so its
                // OnClosed continuation returns at once and this attempt starts no reconnect of
                // its own.
                _endpoints.Where(o => o.Channel != null).ToList().ForEach(o => { o.Channel.Ended = true; o.Channel.Close(); o.Channel = null; });
                ClientID = null;
                throw;
            }

            _connected = true;
            // Connected and the per-type notifications run only after complete success, still
            // under _lock.
            Connected();
            _endpoints.Skip(1).ToList().ForEach(o => OnServiceClientConnected(o.ClientType));
        }

        /// <summary>
        /// What the server pushes: events, spectrum parts and its shutdown, which ends the
        /// connection as a lost one.
        /// </summary>
        private void OnCall(WSChannel channel, WSMessage call)
        {
            // Any operation name not listed is ignored.
            switch (call.Operation)
            {
                case nameof(ITNGCommEvent.OnEvent):
                    OnEvent((EventData)call.Args[0]);
                    break;
                case nameof(ITNGInstCommEvent.OnSpecHeader):
                    OnSpecHeader((SpectrumHeader)call.Args[0]);
                    break;
                case nameof(ITNGInstCommEvent.OnSpecXYData):
                    OnSpecXYData((SpectrumXYDataParts)call.Args[0]);
                    break;
                case nameof(ITNGInstCommEvent.OnSpecFilterString):
                    OnSpecFilterString((string)call.Args[0]);
                    break;
                case nameof(ITNGInstCommEvent.OnSpecTrailer):
                    OnSpecTrailer((SpectrumTrailer)call.Args[0]);
                    break;
                case nameof(ITNGInstCommEvent.OnShutdown):
                    // Closing ends the receive loop, so OnClosed handles the server's shutdown
                    // like a lost connection and reconnects when that was requested.
                    channel.Close();
                    break;
            }
        }

        /// <summary>
        /// A connection that ended without Disconnect: everything is closed and, when Connect
        /// asked for it, connected again.
        /// </summary>
        private void OnClosed(Endpoint endpoint, WSChannel channel)
        {
            lock (_lock)
            {
                // A channel already detached by Disconnect(bool) or by ConnectAll's cleanup is
                // ignored, so a loss that closes several endpoints starts only one Reconnect.
                if (endpoint.Channel != channel)
                {
                    return;
                }
                Logger.LogWarning("WSCommClientConnectionLost", "Brimerel.QUASANIX.Framework.WS.Client.QUASANIXCommClient", "Connection to {0} ended.", endpoint.Config.ServerUri);
                // Losing any one endpoint drops all of them, because the client is registered on
                // all of them together.
                Disconnect(false);
            }
            // Runs outside the lock on the continuation's thread and blocks it until reconnected
            // or stopped.
            Reconnect();
        }

        private void Reconnect()
        {
            while (true)
            {
                lock (_lock)
                {
                    // Stops when Disconnect cleared _reconnect, when reconnecting was not
                    // requested, or when another path has connected already.
                    if (!_reconnect || _connected)
                    {
                        return;
                    }
                    try
                    {
                        ConnectAll();
                        return;
                    }
                    catch (Exception e)
                    {
                        Logger.LogInformation("WSCommClientReconnectFailed", "Brimerel.QUASANIX.Framework.WS.Client.QUASANIXCommClient", "Reconnect failed: {0}", e.Message);
                    }
                }
                // Sleeping outside the lock lets Disconnect take it and clear _reconnect between
                // attempts.
                Thread.Sleep(ReconnectInterval);
            }
        }
    }
}
