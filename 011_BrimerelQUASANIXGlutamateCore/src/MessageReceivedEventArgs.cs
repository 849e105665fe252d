using System;
using System.Net.WebSockets;

namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// Event args for when we receive a websocket client message.
  /// </summary>
  public class MessageReceivedEventArgs : EventArgs
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public MessageReceivedEventArgs(WebSocket ws, WebSocketReceiveResult result, ArraySegment<byte> data)
    {
      WebSocket = ws;
      WebSocketReceiveResult = result;
      // Data is kept as a segment over the sender's buffer. For single-chunk messages that buffer
      // is reused by the next receive, so handlers must copy Data if they keep it.
      Data = data;
    }

    /// <summary>
    /// The WebSocket client receiving the message.
    /// </summary>
    public WebSocket WebSocket { get; private set; }

    /// <summary>
    /// https://docs.microsoft.com/en-us/dotnet/api/system.net.websockets.websocketreceiveresult?view=net-6.0
    /// </summary>
    public WebSocketReceiveResult WebSocketReceiveResult { get; private set; }

    /// <summary>
    /// The decoded byte[] data array received.
    /// </summary>
    public ArraySegment<byte> Data { get; private set; }
  }
}
