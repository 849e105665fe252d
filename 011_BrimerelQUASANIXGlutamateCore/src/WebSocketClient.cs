/*
 * Maintains one client WebSocket connection. ConnectAsync opens the connection and raises
 * ConnectionOpened. It then loops on receives, raising MessageReceived for each complete data
 * message or ConnectionClosed on a close frame. The send and close methods use the socket and
 * token source that ConnectAsync stores in fields, so they do nothing until it has created them.
 * When the loop ends or fails, the socket is disposed and its field cleared, which turns later
 * sends and closes into no-ops.
 */
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Brimerel.QUASANIX.Common.Log;

namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// WebSocketClient
  /// </summary>
  public class WebSocketClient
  {
    /// <summary>
    /// Event fired upon ConnectionOpened
    /// </summary>
    public event EventHandler ConnectionOpened;

    /// <summary>
    /// Event fired upon MessageReceived
    /// </summary>
    public event EventHandler<MessageReceivedEventArgs> MessageReceived;

    /// <summary>
    /// Event fired upon ConnectionClosed
    /// </summary>
    public event EventHandler<WebSocketReceiveResult> ConnectionClosed;

    private ClientWebSocket clientWS = null;
    private CancellationTokenSource cts = null;

    /// <summary>
    /// Call the begin connecting the websocket under endpoint, adding each of the given subprotocols.
    /// The receive buffer is set to (2^10) bytes.
    /// </summary>
    public async void ConnectAsync(string endpoint, params string[] protocols)
    {
      // A new source is made on each connect, and its token is passed to the handshake, every
      // receive and every send.
      this.cts = new CancellationTokenSource();

      this.clientWS = new ClientWebSocket();

      // Subprotocols must be added before the handshake so they are offered to the server.
      foreach (string protocol in protocols)
        this.clientWS.Options.AddSubProtocol(protocol);

      const int RECEIVE_BUFFER_SIZE = 1024;

      try
      {
        await this.clientWS.ConnectAsync(new Uri(endpoint), cts.Token);

        // This one buffer is reused by every receive, so a message segment pointing into it stays
        // valid only until its handler returns.
        var receiveBuffer = WebSocket.CreateClientBuffer(RECEIVE_BUFFER_SIZE, RECEIVE_BUFFER_SIZE);

        if (clientWS.State == WebSocketState.Open)
        {
          // Get any write operations running on the openedhandler
          ConnectionOpened?.Invoke(clientWS, EventArgs.Empty);
        }

        while (clientWS.State == WebSocketState.Open)
        {
          WebSocketReceiveResult receiveResult = await clientWS.ReceiveAsync(receiveBuffer, cts.Token);

          // Count is the number of bytes actually received, for example 300 of the 1024.
          var message = new ArraySegment<byte>(receiveBuffer.Array, receiveBuffer.Offset, receiveResult.Count);

          // A message longer than the buffer comes in chunks: gather them until its end.
          if (receiveResult.EndOfMessage == false)
          {
            // For example, a 2500-byte message arrives as chunks of 1024, 1024 and 452 bytes,
            // which are appended here in order.
            var ms = new MemoryStream();
            ms.Write(message.Array, message.Offset, message.Count);
            do
            {
              receiveResult = await clientWS.ReceiveAsync(receiveBuffer, cts.Token);
              ms.Write(receiveBuffer.Array, receiveBuffer.Offset, receiveResult.Count);
            } while (receiveResult.EndOfMessage == false);
            // The segment covers only the bytes written so far, and receiveResult now holds the
            // last chunk's message type.
            ms.TryGetBuffer(out message);
          }

          // Close
          if (receiveResult.MessageType == WebSocketMessageType.Close)
          {
            ConnectionClosed?.Invoke(this, receiveResult);
            break;
          }

          // Some type of data.
          else
          {
            MessageReceived?.Invoke(this, new MessageReceivedEventArgs(clientWS, receiveResult, message));
          }

        }
      }
      catch (Exception e)
      {
        // Failed handshakes and receive errors are logged and not rethrown, so callers of this
        // async void method cannot catch them.
        Logger.LogError(e, "Error in connecting websocket");
      }
      finally
      {
        // This runs after a close frame, a state change or an exception, so the socket is released
        // on every path.
        if (clientWS != null)
        {
          clientWS.Dispose();
          clientWS = null;
        }
      }
    }

    /// <summary>
    /// Try to Send a binary message buffer over the websocket if open
    /// </summary>
    public Task SendBufferAsync(byte[] buffer)
    {
      // If the socket is not open, the send is skipped and a completed task is returned, so
      // callers cannot tell that nothing was sent.
      if (this.clientWS != null && this.clientWS.State == WebSocketState.Open)
      {
        var outputBuffer = new ArraySegment<byte>(buffer);
        return clientWS.SendAsync(outputBuffer, WebSocketMessageType.Binary, true, cts.Token);
      }

      return Task.CompletedTask;
    }

    /// <summary>
    /// Try to Send a text message over the websocket if open
    /// </summary>
    public Task SendTextAsync(string message)
    {
      if (this.clientWS != null && this.clientWS.State == WebSocketState.Open)
      {
        // The whole text is sent as one UTF-8 message with its end flag set.
        var outputBuffer = new ArraySegment<Byte>(Encoding.UTF8.GetBytes(message));
        return clientWS.SendAsync(outputBuffer, WebSocketMessageType.Text, true, cts.Token);
      }

      return Task.CompletedTask;
    }

    /// <summary>
    /// Attempt to close this websocket connection
    /// </summary>
    public Task CloseAsync(string closeMessage = "")
    {
      if (this.clientWS != null)
      {
        // The close does not use the connection's token source.
        return this.clientWS.CloseAsync(WebSocketCloseStatus.NormalClosure, closeMessage, CancellationToken.None);
      }

      return Task.CompletedTask;
    }
  }
}
