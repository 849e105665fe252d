using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Brimerel.QUASANIX.Common.Log;

namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// Payload of ServerEnded. On a normal end Message describes the listener; when IsError is true
  /// it holds a generic error text.
  /// </summary>
  public class WebsocketServerEventData
  {
    public string Message { get; set; }
    public bool IsError { get; set; } = false;
  }

  /// <summary>
  /// WebSocketServer
  /// </summary>
  public class WebSocketServer
  {
    private CancellationTokenSource cts = null;
    private HttpListener listener;
    /// <summary>
    /// Used as a concurrent set. Only the keys are read, and the byte value carries no meaning.
    /// </summary>
    private ConcurrentDictionary<GlutamateWebSocket, byte> activeClients;

    /// <summary>
    /// Event triggered upon ServerStarted
    /// </summary>
    public event EventHandler<string> ServerStarted;

    /// <summary>
    /// Info about the server ending, including whether it stopped on an error.
    /// </summary>
    public event EventHandler<WebsocketServerEventData> ServerEnded;

    /// <summary>
    /// Event triggered upon NewConnection
    /// </summary>
    public event EventHandler<ConnectionChangedEventArgs> NewConnection;

    /// <summary>
    /// Event triggered upon ConnectionClosing
    /// </summary>
    public event EventHandler<MessageReceivedEventArgs> ConnectionClosing;

    /// <summary>
    /// Event triggered upon ConnectionEnded
    /// </summary>
    public event EventHandler<ConnectionChangedEventArgs> ConnectionEnded;

    /// <summary>
    /// Event triggered upon MessageReceived
    /// </summary>
    public event EventHandler<MessageReceivedEventArgs> MessageReceived;

    /// <summary>
    /// Send a string message over the websocket.
    /// </summary>
    public Task SendTextAsync(WebSocket ws, string message)
    {
      // A null socket yields a faulted task rather than a synchronous throw. Both send methods use
      // cts, so Start must have run first.
      if (ws == null)
        return Task.FromException(new ArgumentNullException("ws", "WebSocket is null"));

      var outputBuffer = new ArraySegment<Byte>(Encoding.UTF8.GetBytes(message));
      return ws.SendAsync(outputBuffer, WebSocketMessageType.Text, true, cts.Token);
    }

    /// <summary>
    /// Send a binary array of data to a websocket.
    /// </summary>
    public Task SendBinaryAsync(WebSocket ws, byte[] buffer)
    {
      if (ws == null)
        return Task.FromException(new ArgumentNullException("ws", "WebSocket is null"));

      var outputBuffer = new ArraySegment<byte>(buffer);
      return ws.SendAsync(outputBuffer, WebSocketMessageType.Binary, true, cts.Token);
    }

    /// <summary>
    /// Close active websocket connections - this doesn't shut down the server, they may simply reconnect
    /// </summary>
    public void CloseActiveConnections()
    {
      // The close tasks are not awaited, so errors from them are not observed here. Start must
      // have run, because activeClients and cts are created there.
      foreach (var client in activeClients.Keys)
      {
        client.CloseAsync(
          WebSocketCloseStatus.NormalClosure,
          "Server Closing Activate Connections",
          this.cts.Token
        );
      }
    }

    /// <summary>
    /// Attempt to stop the websocket server
    /// </summary>
    public void Stop()
    {
      if (listener != null)
      {
        try
        {
          // If Start is waiting in GetContextAsync, stopping makes that call throw. ServerEnded
          // then reports IsError true even for a requested stop.
          listener.Stop();
        }
        catch (ObjectDisposedException e)
        {
          Logger.LogWarning(e, "HTTPListener already disposed when shutting down WebSocketServer");
        }
      }

      if (this.cts != null)
        this.cts.Cancel();
    }

    /// <summary>
    /// Start host of binds at listenerPrefix, with protocol.
    /// </summary>
    public async void Start(string listenerPrefix, string subprotocol = null)
    {
      string msg = $"{listenerPrefix} on protocol {subprotocol}";
      bool stoppedOnError = false;

      try
      {
        // Each Start creates a new token source and client set. Clients from an earlier run are
        // neither carried over nor closed.
        this.cts = new CancellationTokenSource();
        this.activeClients = new ConcurrentDictionary<GlutamateWebSocket, byte>();
        listener = new HttpListener();

        listener.Prefixes.Clear();
        listener.Prefixes.Add(listenerPrefix); // add prefix “http://localhost:5100/”
        listener.Start();
        this.ServerStarted?.Invoke(this, msg);

        while (listener.IsListening)
        {
          //Waits for a request to be received
          HttpListenerContext listenerContext = await listener.GetContextAsync();

          // ProcessRequest is async void and not awaited, so each connection runs on its own while
          // this loop returns to accepting.
          if (listenerContext.Request.IsWebSocketRequest)
            ProcessRequest(listenerContext, subprotocol);
          else
          {
            // return a 400 server up to non-websocket connections 
            listenerContext.Response.StatusCode = 400;
            listenerContext.Response.Close();
          }
        }
      }
      catch (Exception e)
      {
        Logger.LogError(e, $"Got error in running websocket server");
        msg = $"Error in running websocket server";
        stoppedOnError = true;
      }
      finally
      {
        // Raised on every exit path, whether the loop ended normally or with an error.
        this.ServerEnded?.Invoke(
          sender: this,
          new WebsocketServerEventData
          {
            Message = msg,
            IsError = stoppedOnError
          }
        );
      }
    }

    /// <summary>
    /// Helper to process inbound requests to the websocket server
    /// http://msdn.microsoft.com/en-US/library/system.net.httplistenerwebsocketcontext.aspx
    /// https://stackoverflow.com/questions/43371680/how-to-send-string-data-to-connected-websocket-clients#43373814
    /// </summary>
    private async void ProcessRequest(HttpListenerContext listenerContext, string subprotocol)
    {
      const int MIN_BUFFER_SIZE = 1024;

      // Size of a single receive chunk; larger messages are assembled from several chunks.
      const int MAX_BUFFER_SIZE = 1024;

      WebSocketContext webSocketContext;

      try
      {
        // 1024 * 16 - 1 = 16383 bytes for the listener's own receive buffer. This is separate from
        // the 1024-byte chunk buffer created below.
        webSocketContext = await listenerContext.AcceptWebSocketAsync(
          subprotocol
          , receiveBufferSize: MIN_BUFFER_SIZE * 16 - 1
          , keepAliveInterval: WebSocket.DefaultKeepAliveInterval
        );
      }
      catch (Exception e)
      {
        // A failed upgrade answers 400 and returns before the client is registered, so no
        // connection events fire for it.
        listenerContext.Response.StatusCode = 400;
        listenerContext.Response.Close();
        Logger.LogError(e, $"Error processing websocket connection request");
        return;
      }

      // The websocket gets typed to our own class, which has some extra internal fields for things such as ID
      GlutamateWebSocket webSocket = new GlutamateWebSocket(webSocketContext.WebSocket);

      // Registered before NewConnection fires, so CloseActiveConnections reaches this client even
      // during handlers. It is removed in the finally block.
      activeClients.TryAdd(webSocket, 0x01);

      try
      {
        NewConnection?.Invoke(this, new ConnectionChangedEventArgs(webSocket, listenerContext.Request));

        var receiveBuffer = WebSocket.CreateClientBuffer(MIN_BUFFER_SIZE, MAX_BUFFER_SIZE);

        // One stream is reused for every chunked message on this connection.
        using (var ms = new MemoryStream(MAX_BUFFER_SIZE))
        {
          while (webSocket.State == WebSocketState.Open)
          {
            WebSocketReceiveResult receiveResult = await webSocket.ReceiveAsync(receiveBuffer, cts.Token);
            ArraySegment<byte> message;

            // When we get a new message, we are checking for a message chunk. If it's chunked we seek through the 
            // chunks adding them together until we are received the entire query.

            if (receiveResult.EndOfMessage == false)
            {
              // Because the stream is reused, a segment handed out for an earlier chunked message
              // is overwritten from here on. Handlers must copy it if they keep it.
              ms.SetLength(0);

              // Seek the buffer for the rest of the query. If we don't clear the query, then we would get the beginning of the received message still.
              ms.Write(receiveBuffer.Array, receiveBuffer.Offset, receiveResult.Count);

              do
              {
                // Later chunks ignore cts, so Stop cannot interrupt a message partway through.
                // Only the first chunk's receive honours cancellation.
                receiveResult = await webSocket.ReceiveAsync(receiveBuffer, CancellationToken.None);
                ms.Write(receiveBuffer.Array, receiveBuffer.Offset, receiveResult.Count);
              } while (receiveResult.EndOfMessage == false);

              // TryGetBuffer returns bytes 0 up to Length whatever the position, so this seek does
              // not change the segment.
              ms.Seek(0, SeekOrigin.Begin);
              ms.TryGetBuffer(out message);
            }
            else
            {
              // Single-chunk messages point into the shared receive buffer, which the next
              // ReceiveAsync overwrites.
              message = new ArraySegment<byte>(receiveBuffer.Array, receiveBuffer.Offset, receiveResult.Count);
            }

            // Client closing - In this case, Chrome was closed, which sent back the above status, so we use that as the close signal to mark the websocket.
            if (receiveResult.MessageType == WebSocketMessageType.Close)
            {
              this.ConnectionClosing?.Invoke(
                listenerContext.Request,
                new MessageReceivedEventArgs(webSocket, receiveResult, message)
              );

              // Echoing the client's close status completes the close handshake. None is used so
              // cts cancellation cannot abort it.
              await webSocket.CloseAsync(receiveResult.CloseStatus.Value, "Bye", CancellationToken.None);
              break;
            }

            // Some type of data.
            MessageReceived?.Invoke(listenerContext.Request, new MessageReceivedEventArgs(webSocket, receiveResult, message));
          }
        }
      }
      catch (Exception e)
      {
        // Abrupt client disconnects are not logged. The check compares the exact exception message
        // text, so any other wording of that message is logged as an error.
        if (!e.Message.ToString().Equals("The remote party closed the WebSocket connection without completing the close handshake."))
          Logger.LogError(e, $"Error in processing websocket");
      }
      finally
      {
        // ConnectionEnded fires before the client is removed from activeClients and disposed, so
        // handlers still see a live object.
        this.ConnectionEnded?.Invoke(this, new ConnectionChangedEventArgs(webSocket, listenerContext.Request));
        activeClients.TryRemove(webSocket, out _);

        if (webSocket != null)
          webSocket.Dispose();
      }
    }
  }
}
