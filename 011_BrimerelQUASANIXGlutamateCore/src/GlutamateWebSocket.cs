using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// The server's own type for an accepted client: it wraps the WebSocket of the accepted context
  /// and hands every call on to it, so it is passed wherever a WebSocket is expected.
  /// </summary>
  public class GlutamateWebSocket : WebSocket
  {
    private readonly WebSocket webSocket;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="webSocket">The accepted WebSocket</param>
    public GlutamateWebSocket(WebSocket webSocket)
    {
      this.webSocket = webSocket ?? throw new ArgumentNullException(nameof(webSocket));
    }

    public override WebSocketCloseStatus? CloseStatus => webSocket.CloseStatus;

    public override string CloseStatusDescription => webSocket.CloseStatusDescription;

    public override WebSocketState State => webSocket.State;

    public override string SubProtocol => webSocket.SubProtocol;

    public override void Abort() => webSocket.Abort();

    public override Task CloseAsync(WebSocketCloseStatus closeStatus, string statusDescription, CancellationToken cancellationToken)
      => webSocket.CloseAsync(closeStatus, statusDescription, cancellationToken);

    public override Task CloseOutputAsync(WebSocketCloseStatus closeStatus, string statusDescription, CancellationToken cancellationToken)
      => webSocket.CloseOutputAsync(closeStatus, statusDescription, cancellationToken);

    public override Task<WebSocketReceiveResult> ReceiveAsync(ArraySegment<byte> buffer, CancellationToken cancellationToken)
      => webSocket.ReceiveAsync(buffer, cancellationToken);

    public override Task SendAsync(ArraySegment<byte> buffer, WebSocketMessageType messageType, bool endOfMessage, CancellationToken cancellationToken)
      => webSocket.SendAsync(buffer, messageType, endOfMessage, cancellationToken);

    public override void Dispose() => webSocket.Dispose();
  }
}
