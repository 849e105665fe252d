using System;
using System.Net;
using System.Net.WebSockets;

namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// EventHandler class for if someone connects to or disconnects from WebSocketServer.
  /// </summary>
  public class ConnectionChangedEventArgs : EventArgs
  {
    /// <summary>
    /// The WebSocket connecting or disconnecting. May be null if the connection failed.
    /// </summary>
    public WebSocket WebSocket { get; }

    /// <summary>
    /// The HttpListenerRequest associated with the websocket request
    /// </summary>
    public HttpListenerRequest Request { get; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="ws"></param>
    /// <param name="request"></param>
    public ConnectionChangedEventArgs(WebSocket ws, HttpListenerRequest request)
    {
      // Both values are stored as given, with no null check. Handlers must cope with a null
      // WebSocket or Request.
      WebSocket = ws;
      Request = request;
    }
  }
}
