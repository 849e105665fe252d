/*
 * Serves framework clients over WebSockets. Start reads the server element of the running side's
 * configuration and starts an HttpListener with an accept loop only when the element's listener
 * prefix is set and its instServer flag matches. Each accepted request becomes a WSChannel with
 * its own service object. Its receive loop hands every call to Dispatch, which invokes the named
 * interface member by reflection and sends back the result or a fault. Open channels are tracked
 * in _channels, so Stop can tell each client about the shutdown before waiting for the accept loop
 * to end.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.WebSockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Brimerel.QUASANIX.Framework.Configuration;
using Brimerel.QUASANIX.Framework.Exceptions;
using Brimerel.QUASANIX.Framework.Log;
using Brimerel.QUASANIX.Framework.WCF;
using Brimerel.QUASANIX.Framework.WCF.Server;

namespace Brimerel.QUASANIX.Framework.WS.Server
{
    /// <summary>
    /// The framework's WebSocket server. It listens on the serverListenerPrefix of the
    /// FrameworkSettings server element when that element's instServer matches the side that
    /// starts it (QUASANIXServer: true, QUASANIXClient: false), accepts only the configured
    /// subProtocol, and serves each connection through a QUASANIXInstCommServer or
    /// QUASANIXCommServer: the client calls their ITNGInstComm/ITNGComm members and receives the
    /// events it subscribed to.
    /// </summary>
    public class TNGWSServer : ITNGServer
    {
        /// <summary>
        /// Null until Start finds a usable server element, and again after Stop, which returns at
        /// once while it is null.
        /// </summary>
        private HttpListener _listener;
        private Task _accepting;
        /// <summary>
        /// Used as a concurrent set of open channels with a byte value of 0; ServeAsync adds and
        /// removes entries while Stop enumerates them.
        /// </summary>
        private readonly ConcurrentDictionary<WSChannel, byte> _channels = new ConcurrentDictionary<WSChannel, byte>();

        public void Start(bool instServer, DataContractResolver dataContractResolver)
        {
            var config = instServer ? QUASANIXServer.Instance.Config : QUASANIXClient.Instance.Config;
            var section = config?.Sections[FrameworkConfigurationSection.SectionName] as FrameworkConfigurationSection;
            var server = section?.Server;
            // Both conditions must hold: if the element says instServer=true, a start with
            // instServer false only logs and returns.
            if (string.IsNullOrWhiteSpace(server?.ServerListenerPrefix) || server.IsInstrumentServer != instServer)
            {
                Logger.LogInformation("TNGWSServerNotConfigured", "Brimerel.QUASANIX.Framework.WS.Server.TNGWSServer.Start", "No FrameworkSettings server element with instServer={0}: the WebSocket server does not listen.", instServer);
                return;
            }

            _listener = new HttpListener();
            _listener.Prefixes.Add(server.ServerListenerPrefix);
            _listener.Start();
            // The accept loop runs in the background; its Task is kept for Stop to wait on.
            _accepting = AcceptAsync(_listener, instServer, server.SubProtocol, dataContractResolver);
            Logger.LogInformation("TNGWSServerStarted", "Brimerel.QUASANIX.Framework.WS.Server.TNGWSServer.Start", "WebSocket server listening on {0}", server.ServerListenerPrefix);
        }

        public void Stop(TimeSpan timeout)
        {
            if (_listener == null)
            {
                return;
            }
            // Stopping the listener first makes the pending GetContextAsync fail and IsListening
            // false, which ends AcceptAsync and lets no new connection in.
            _listener.Stop();
            foreach (var channel in _channels.Keys)
            {
                CloseChannel(channel);
            }
            try
            {
                // A loop still running after the timeout is left behind, and a fault of the loop
                // is absorbed by the catch; connections still being served are not awaited.
                _accepting.Wait(timeout);
            }
            catch (AggregateException)
            {
            }
            _listener.Close();
            _listener = null;
        }

        /// <summary>
        /// Ends a connection from the server side: a client that did not ask for it is told that
        /// the server shuts down.
        /// </summary>
        internal static void CloseChannel(WSChannel channel)
        {
            // Ended makes repeated calls do nothing and tells ServeAsync the close was intended,
            // so the service is not told the connection was lost.
            if (!channel.Ended)
            {
                channel.Ended = true;
                try
                {
                    channel.Notify(nameof(ITNGInstCommEvent.OnShutdown));
                }
                catch (Exception)
                {
                    // Already gone.
                }
                channel.Close();
            }
        }

        private async Task AcceptAsync(HttpListener listener, bool instServer, string subProtocol, DataContractResolver dataContractResolver)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!listener.IsListening)
                {
                    // Reached only when the failure came from stopping the listener; any other
                    // exception escapes and faults _accepting.
                    break;
                }
                // Not awaited, so one connection's lifetime never holds up the next accept.
                _ = ServeAsync(context, instServer, subProtocol, dataContractResolver);
            }
        }

        private async Task ServeAsync(HttpListenerContext context, bool instServer, string subProtocol, DataContractResolver dataContractResolver)
        {
            WebSocket socket;
            try
            {
                if (!context.Request.IsWebSocketRequest)
                {
                    // A plain HTTP request gets the 400 reply below.
                    throw new QUASANIXFrameworkException("Not a WebSocket request.");
                }
                // Refused unless the client asked for the configured subprotocol.
                socket = (await context.AcceptWebSocketAsync(subProtocol).ConfigureAwait(false)).WebSocket;
            }
            catch (Exception e)
            {
                context.Response.StatusCode = (int)HttpStatusCode.BadRequest;
                context.Response.Close();
                Logger.LogWarning("TNGWSServerRequestRefused", "Brimerel.QUASANIX.Framework.WS.Server.TNGWSServer", "WebSocket request refused: {0}", e.Message);
                return;
            }

            var channel = new WSChannel(socket, dataContractResolver);
            // Each connection gets its own service object, bound to its channel.
            QUASANIXCommServer service = instServer ? new WSInstCommServer(channel) : new WSCommServer(channel);
            // Registered before the receive loop starts, so a Stop during the connection reaches
            // it.
            _channels[channel] = 0;
            try
            {
                await channel.ReceiveAsync(o => Dispatch(service, channel, o)).ConfigureAwait(false);
            }
            finally
            {
                _channels.TryRemove(channel, out _);
                // Neither a Disconnect call nor CloseChannel ended it, so the service treats the
                // end as a lost connection.
                if (!channel.Ended)
                {
                    (service as WSInstCommServer)?.ConnectionLost();
                    (service as WSCommServer)?.ConnectionLost();
                }
                socket.Dispose();
            }
        }

        /// <summary>
        /// Runs the called ITNGInstComm or ITNGComm member on the connection's service and
        /// replies with its result, or with the message of what it threw.
        /// </summary>
        private static void Dispatch(QUASANIXCommServer service, WSChannel channel, WSMessage call)
        {
            var reply = new WSMessage { ID = call.ID };
            try
            {
                // The instrument interface is searched first, and only for a service that
                // implements it; a name found in neither interface faults the call.
                var method = (service is ITNGInstComm ? typeof(ITNGInstComm).GetMethod(call.Operation) : null)
                    ?? typeof(ITNGComm).GetMethod(call.Operation);
                if (method == null)
                {
                    throw new QUASANIXFrameworkException("Unknown operation " + call.Operation + ".");
                }
                if (method.Name == nameof(ITNGComm.Disconnect))
                {
                    // Marked before the member runs, so the connection closing afterwards is not
                    // reported as lost.
                    channel.Ended = true;
                }
                // Missing Args means no arguments; a wrong count or wrong types make Invoke throw,
                // and that message becomes the fault.
                reply.Result = method.Invoke(service, call.Args ?? new object[0]);
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps what the member threw, so the inner message is the one sent back.
                reply.Fault = e.InnerException.Message;
            }
            catch (Exception e)
            {
                reply.Fault = e.Message;
            }
            // ID 0 marks a notification: no reply is sent, not even a fault.
            if (call.ID != 0)
            {
                channel.Send(reply);
            }
        }
    }
}
