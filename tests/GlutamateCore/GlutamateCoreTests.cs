/*
 * Tests a WebSocket server and client over loopback: message exchange, messages larger than one
 * receive, a close started by the server, and the server's refusal of plain HTTP and of clients
 * without its subprotocol. StartServer starts a server on a free port that answers every message
 * through a reply function. Exchange connects a client, sends its texts once the connection opens
 * and collects what comes back until a message ending in "end". Every wait is bounded by Wait so a
 * hang fails the test, and each test stops its server in finally.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Brimerel.QUASANIX.Glutamate.Core;
using Xunit;

namespace QUASANIX.Tests.GlutamateCore
{
    public class GlutamateCoreTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

        /// <summary>Starts a server on a free 127.0.0.1 port that answers each message with reply(text).</summary>
        private static WebSocketServer StartServer(out int port, Func<string, string> reply, string subprotocol = null)
        {
            port = Loopback.FreePort();
            var server = new WebSocketServer();
            server.MessageReceived += (request, e) =>
            {
                string text = Encoding.UTF8.GetString(e.Data.Array, e.Data.Offset, e.Data.Count);
                // Blocks the handler until the reply has been sent, so a message's reply is on its
                // way before the handler returns.
                server.SendTextAsync(e.WebSocket, reply(text)).GetAwaiter().GetResult();
            };
            if (subprotocol == null)
                server.Start($"http://127.0.0.1:{port}/");
            else
                server.Start($"http://127.0.0.1:{port}/", subprotocol);
            return server;
        }

        /// <summary>Connects a client that sends the given texts once open and gathers what it receives until "end".</summary>
        private static async Task<List<string>> Exchange(int port, params string[] texts)
        {
            var client = new WebSocketClient();
            var received = new List<string>();
            // Continuations run asynchronously, so completing this from the receive handler does
            // not run the closing code below inline on the client's receive path.
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Texts are sent one after another, each awaited before the next, and only once the
            // connection has opened.
            client.ConnectionOpened += async (ws, e) =>
            {
                foreach (string text in texts)
                    await client.SendTextAsync(text);
            };
            client.MessageReceived += (sender, e) =>
            {
                string text = Encoding.UTF8.GetString(e.Data.Array, e.Data.Offset, e.Data.Count);
                received.Add(text);
                // Any text ending in "end" completes the wait, such as "reply to end" in the first
                // test.
                if (text.EndsWith("end"))
                    done.TrySetResult(true);
            };
            // Not awaited: opening is observed through ConnectionOpened and completion through the
            // done signal.
            client.ConnectAsync($"ws://127.0.0.1:{port}/");
            await done.Task.WaitAsync(Wait);
            await client.CloseAsync("done");
            return received;
        }

        [Fact]
        public async Task ServerAndClientExchangeMessagesOnLoopback()
        {
            // Started without a subprotocol, as a client that asks for none must be accepted.
            var server = StartServer(out int port, text => "reply to " + text);
            try
            {
                // "hello" gets "reply to hello", and "reply to end" then ends the exchange.
                var received = await Exchange(port, "hello", "end");
                Assert.Equal(new[] { "reply to hello", "reply to end" }, received);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public async Task MessagesLongerThanTheReceiveBufferArriveWholeBothWays()
        {
            // 5001 characters: 3000 'x', one '|' and 2000 'y', so a lost or reordered piece would
            // show in the comparison.
            string longText = new string('x', 3000) + "|" + new string('y', 2000);
            var server = StartServer(out int port, text => text);
            try
            {
                // The client sends it in one piece; the server gathers it, echoes it, and the
                // client must gather the echo again into one message.
                var received = await Exchange(port, longText, "end");
                // The echoed long text does not end in "end", so the wait goes on until the echo
                // of "end" arrives.
                Assert.Equal(new[] { longText, "end" }, received);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public async Task AClientTheServerClosedClosesQuietly()
        {
            var server = StartServer(out int port, text => text);
            var opened = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var closed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            server.NewConnection += (s, e) => opened.TrySetResult(true);
            try
            {
                var client = new WebSocketClient();
                client.ConnectionClosed += (s, e) => closed.TrySetResult(true);
                client.ConnectAsync($"ws://127.0.0.1:{port}/");
                await opened.Task.WaitAsync(Wait);
                // The server starts the close; the client must report it through ConnectionClosed.
                server.CloseActiveConnections();
                await closed.Task.WaitAsync(Wait);
                await Task.Delay(200); // the client lets its socket go right after the event
                // Closing a client that the server already closed must not throw, which is all
                // this test asserts.
                await client.CloseAsync("done");
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public async Task ServerRefusesPlainRequestsAndOtherSubprotocols()
        {
            var server = StartServer(out int port, text => text, "glutamate");
            var accepted = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            server.NewConnection += (s, e) => accepted.TrySetResult(e.WebSocket.SubProtocol);
            try
            {
                using (var http = new HttpClient())
                {
                    // A GET without a WebSocket upgrade gets 400 Bad Request.
                    var response = await http.GetAsync($"http://127.0.0.1:{port}/");
                    Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
                }

                using (var noProtocol = new ClientWebSocket())
                {
                    // A client that asks for no subprotocol is refused during the handshake, which
                    // ClientWebSocket reports as a WebSocketException.
                    await Assert.ThrowsAnyAsync<WebSocketException>(
                        () => noProtocol.ConnectAsync(new Uri($"ws://127.0.0.1:{port}/"), CancellationToken.None));
                }
                Assert.False(accepted.Task.IsCompleted);

                var client = new WebSocketClient();
                client.ConnectAsync($"ws://127.0.0.1:{port}/", "glutamate");
                Assert.Equal("glutamate", await accepted.Task.WaitAsync(Wait));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
