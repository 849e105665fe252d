using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Brimerel.QUASANIX.Framework.Exceptions;
using Brimerel.QUASANIX.Framework.Log;

namespace Brimerel.QUASANIX.Framework.WS
{
    /// <summary>
    /// One framework connection over a WebSocket. Each frame is a WSMessage written by the
    /// DataContractSerializer with the resolver given to Start or Connect. Sends are serialised
    /// by a lock, and a call waits for the reply that carries its ID.
    /// </summary>
    internal sealed class WSChannel
    {
        /// <summary>
        /// How long a call waits for its reply, and a connect for the server.
        /// </summary>
        internal static readonly TimeSpan CallTimeout = TimeSpan.FromSeconds(30);

        private readonly WebSocket _socket;
        private readonly DataContractSerializer _serializer;
        private readonly object _sendLock = new object();
        private readonly ConcurrentDictionary<long, TaskCompletionSource<WSMessage>> _pending = new ConcurrentDictionary<long, TaskCompletionSource<WSMessage>>();
        private long _lastID = 0;

        public WSChannel(WebSocket socket, DataContractResolver dataContractResolver)
        {
            _socket = socket;
            _serializer = new DataContractSerializer(typeof(WSMessage), new DataContractSerializerSettings { DataContractResolver = dataContractResolver ?? new WSTypeResolver() });
        }

        public bool IsOpen => _socket.State == WebSocketState.Open;

        /// <summary>
        /// Set once either side ends the connection on purpose, so its close is not taken for a
        /// fault.
        /// </summary>
        public bool Ended { get; set; }

        public void Send(WSMessage message)
        {
            byte[] frame;
            using (var stream = new MemoryStream())
            {
                _serializer.WriteObject(stream, message);
                frame = stream.ToArray();
            }
            lock (_sendLock)
            {
                _socket.SendAsync(new ArraySegment<byte>(frame), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// A call that expects no reply, such as an event pushed to a client.
        /// </summary>
        public void Notify(string operation, params object[] args)
        {
            Send(new WSMessage { Operation = operation, Args = args });
        }

        /// <summary>
        /// Calls the operation on the other side and returns its result. A fault on the other
        /// side, a closed connection or no reply in time throws QUASANIXFrameworkException.
        /// </summary>
        public object Call(string operation, params object[] args)
        {
            long id = Interlocked.Increment(ref _lastID);
            var reply = new TaskCompletionSource<WSMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pending[id] = reply;
            try
            {
                try
                {
                    Send(new WSMessage { ID = id, Operation = operation, Args = args });
                }
                catch (Exception e) when (e is WebSocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    throw new QUASANIXFrameworkException(operation + " failed: the connection is closed.", e);
                }
                if (!reply.Task.Wait(CallTimeout))
                {
                    throw new QUASANIXFrameworkException(operation + " got no reply in " + CallTimeout + ".");
                }
            }
            finally
            {
                _pending.TryRemove(id, out _);
            }
            if (reply.Task.Result.Fault != null)
            {
                throw new QUASANIXFrameworkException(reply.Task.Result.Fault);
            }
            return reply.Task.Result.Result;
        }

        /// <summary>
        /// Reads frames until the connection closes: replies complete their calls, every other
        /// frame goes to onCall. Calls still waiting when it closes fail.
        /// </summary>
        public async Task ReceiveAsync(Action<WSMessage> onCall)
        {
            var buffer = new byte[16 * 1024];
            try
            {
                using (var stream = new MemoryStream())
                {
                    while (_socket.State == WebSocketState.Open)
                    {
                        WebSocketReceiveResult result;
                        stream.SetLength(0);
                        do
                        {
                            result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).ConfigureAwait(false);
                            if (result.MessageType == WebSocketMessageType.Close)
                            {
                                Close();
                                return;
                            }
                            stream.Write(buffer, 0, result.Count);
                        }
                        while (!result.EndOfMessage);

                        try
                        {
                            stream.Position = 0;
                            var message = (WSMessage)_serializer.ReadObject(stream);
                            if (message.Operation == null)
                            {
                                if (_pending.TryRemove(message.ID, out var call))
                                {
                                    call.TrySetResult(message);
                                }
                            }
                            else
                            {
                                onCall(message);
                            }
                        }
                        catch (Exception e) when (!(e is WebSocketException))
                        {
                            Logger.LogError("WSChannelReceiveFailed", "Brimerel.QUASANIX.Framework.WS.WSChannel.ReceiveAsync", "A frame could not be read or handled.", e);
                        }
                    }
                }
            }
            catch (Exception e) when (e is WebSocketException || e is ObjectDisposedException || e is OperationCanceledException)
            {
                // The other side went away without the close handshake.
            }
            finally
            {
                foreach (var call in _pending.Values)
                {
                    call.TrySetResult(new WSMessage { Fault = "The connection was closed." });
                }
            }
        }

        /// <summary>
        /// Sends the close frame; the receiving loop ends when the other side answers it.
        /// </summary>
        public void Close()
        {
            try
            {
                lock (_sendLock)
                {
                    if (_socket.State == WebSocketState.Open || _socket.State == WebSocketState.CloseReceived)
                    {
                        _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None).Wait(TimeSpan.FromSeconds(1));
                    }
                }
            }
            catch (Exception)
            {
                _socket.Abort();
            }
        }
    }
}
