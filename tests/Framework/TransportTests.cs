using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.DataStore;
using Brimerel.QUASANIX.Framework.Exceptions;
using Brimerel.QUASANIX.Framework.MessageQueue;
using Brimerel.QUASANIX.Framework.Spectrum;
using Brimerel.QUASANIX.Framework.WCF;
using Xunit;

namespace QUASANIX.Tests.Framework
{
    /// <summary>
    /// Server and clients over the WebSocket transport on 127.0.0.1.
    /// </summary>
    [Collection(FrameworkServerCollection.Name)]
    public class TransportTests
    {
        [Fact]
        public void ACommandSentByAClientReachesTheServersMessageProcessor()
        {
            var server = FrameworkServer.Listening();
            var processed = new List<CommandData>();
            ProcessMessageEventHandler<CommandData> onProcessed = (type, data) => { lock (processed) processed.Add(data); };
            server.FromClientMessageQueue.PostProcessMessage += onProcessed;
            try
            {
                using (var client = new TestClient())
                {
                    var command = new PingCmdData();
                    client.Comm.SendCommand(command);

                    FrameworkServer.WaitFor(() => { lock (processed) return processed.Any(o => o.CommandID == command.CommandID); });
                    lock (processed)
                    {
                        var arrived = processed.Single(o => o.CommandID == command.CommandID);
                        Assert.IsType<PingCmdData>(arrived);
                        Assert.Equal(client.Comm.ClientID, arrived.ClientID);
                    }
                }
            }
            finally
            {
                server.FromClientMessageQueue.PostProcessMessage -= onProcessed;
            }
        }

        [Fact]
        public void AnEventPublishedOnTheServerReachesASubscribedClientAndItsDataStore()
        {
            var server = FrameworkServer.Listening();
            using (var client = new TestClient())
            {
                client.Comm.Subscribe(new List<DataType> { DataType.GetDataType<ReadingEventData>(), DataType.GetDataType<DataStoreChangedEventData<ReadingEventData>>() }, null);

                server.EventService.Publish(new NoteEventData());
                var reading = new ReadingEventData { Value = (server.DataStore.GetData<ReadingEventData>()?.Value ?? 0) + 100 };
                server.EventService.Publish(reading);

                FrameworkServer.WaitFor(() => client.DataStore.GetData<ReadingEventData>()?.Value == reading.Value);
                FrameworkServer.WaitFor(() => client.Received.OfType<ReadingEventData>().Any(o => o.Value == reading.Value));
                Assert.Empty(client.Received.OfType<NoteEventData>());
                Assert.Equal(reading.Value, ((ReadingEventData)client.Comm.GetDataStoreData(DataType.GetDataType<ReadingEventData>())).Value);
            }
        }

        [Fact]
        public void AScanPublishedOnTheServerReachesAClientThatSubscribedToSpectraWhole()
        {
            var server = FrameworkServer.Listening();
            using (var client = new TestClient())
            {
                client.Comm.SubscribeSpectrum();
                server.EventService.Publish(new SpectrumEventData
                {
                    Header = new SpectrumHeader { IPCData = new byte[] { 1 } },
                    Data = { new SpectrumXYDataParts { Data = new byte[] { 2 } }, new SpectrumXYDataParts { Data = new byte[] { 3 } } },
                    FilterString = "FTMS + p",
                    Trailer = new SpectrumTrailer { ScanNumber = 42 },
                });

                FrameworkServer.WaitFor(() => client.Received.OfType<SpectrumEventData>().Any());
                var scan = client.Received.OfType<SpectrumEventData>().Single();
                Assert.Equal(42, scan.Trailer.ScanNumber);
                Assert.Equal(new byte[] { 1 }, scan.Header.IPCData);
                Assert.Equal(new byte[] { 2, 3 }, scan.Data.SelectMany(o => o.Data));
                Assert.Equal("FTMS + p", scan.FilterString);
            }
        }

        [Fact]
        public void AClientThatAsksForReconnectComesBackWithItsSubscriptionsAfterARestart()
        {
            var server = FrameworkServer.Listening();
            using (var client = new TestClient(reconnect: true))
            {
                client.Comm.Subscribe(new List<DataType> { DataType.GetDataType<NoteEventData>() }, null);
                var first = client.Comm.ClientID;
                bool reconnected = false;
                client.Comm.Connected += () => reconnected = true;

                server.StopService(TimeSpan.FromSeconds(1));
                server.StartService();
                FrameworkServer.WaitFor(() => reconnected);
                Assert.NotEqual(first, client.Comm.ClientID);

                var note = new NoteEventData { RequestingCommandID = Guid.NewGuid() };
                server.EventService.Publish(note);
                FrameworkServer.WaitFor(() => client.Received.Any(o => o.RequestingCommandID == note.RequestingCommandID));
            }
        }

        [Fact]
        public void ExclusiveAccessAndSessionsAreRefusedToAClientWithoutAccess()
        {
            FrameworkServer.Listening();
            using (var owner = new TestClient())
            using (var other = new TestClient())
            {
                Assert.True(owner.Comm.GetExclusiveAccess());
                try
                {
                    Assert.False(other.Comm.GetExclusiveAccess());
                    Assert.False(other.Comm.IsAccessOwner());
                    Assert.Null(other.Comm.StartSession(new TestSessionType()));

                    var session = owner.Comm.StartSession(new TestSessionType());
                    Assert.NotNull(session);
                    Assert.False(other.Comm.EndSession(new TestSessionType(), session));
                    Assert.True(other.Comm.IsSessionInProgress(new TestSessionType()));

                    Assert.Throws<QUASANIXFrameworkException>(() => other.Comm.SendCommand(new ExclusivePingCmdData()));
                    owner.Comm.SendCommand(new ExclusivePingCmdData());

                    Assert.True(owner.Comm.EndSession(new TestSessionType(), session));
                }
                finally
                {
                    owner.Comm.ReleaseExclusiveAccess();
                }
            }
        }

        [Fact]
        public void ADisconnectReleasesTheClientsAccessAndSession()
        {
            FrameworkServer.Listening();
            using (var other = new TestClient())
            {
                var owner = new TestClient();
                Assert.True(owner.Comm.GetExclusiveAccess());
                Assert.True(owner.Comm.GetExclusiveAccess());
                Assert.NotNull(owner.Comm.StartSession(new TestSessionType()));

                owner.Dispose();

                Assert.True(other.Comm.IsExclusiveAccessAvailable());
                Assert.Null(other.Comm.GetSessionInProgress());
                Assert.True(other.Comm.GetExclusiveAccess());
                Assert.True(other.Comm.ReleaseExclusiveAccess());
            }
        }
    }
}
