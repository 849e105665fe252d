/*
 * Runs clients against the listening server over WebSocket on 127.0.0.1. The tests cover commands
 * answered from the server's catalogue, events and scans delivered to subscribed clients and their
 * data stores, reconnection after a restart, and the exclusive-access and session rules between
 * two clients. Each test takes the server through FrameworkServer.Listening and disposes its
 * clients, and any access taken is released again, since the server and its state are shared by
 * the whole collection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Brimerel.QUASANIX.Common;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Common.Commands;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Framework;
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
        public void AProgramsClientHasItsCommandAnsweredFromTheServersCommandCatalogue()
        {
            var server = FrameworkServer.Listening();
            // The catalogue is read once, from the command files that the caller writes to msi/.
            QUASANIX.Tests.Common.Caller.Ready();
            // The server's from-client queue reports each incoming command before processing it;
            // this records the sending client's identifier.
            ClientIdentifier sender = null;
            ProcessMessageEventHandler<CommandData> onArrival = (type, data) => sender = data.ClientID;
            server.FromClientMessageQueue.PreProcessMessage += onArrival;
            try
            {
                // Loads this test assembly anew in a ClientDomain and calls GetCommandItems there
                // by reflection, so the client singleton is that context's own. Assemblies that
                // Load does not find in the test folder resolve in the default context, so Guid,
                // string and the tuple type are shared and the cast of the result works.
                var (client, ids) = ((Guid, string[]))new ClientDomain().LoadFromAssemblyPath(typeof(TransportTests).Assembly.Location)
                    .GetType(typeof(TransportTests).FullName).GetMethod(nameof(GetCommandItems))
                    .Invoke(null, new object[] { FrameworkServer.Config.FilePath, FrameworkServer.ServerUri });

                // The command the server received came from the client that asked.
                Assert.Equal(client, sender.ID);
                Assert.NotEmpty(ids);
                // The client's ids match the server-side catalogue in content and order.
                Assert.Equal(CommandsAccessor.GetCmdItemsInfo().Select(o => o.ID), ids);
            }
            finally
            {
                server.FromClientMessageQueue.PreProcessMessage -= onArrival;
            }
        }

        /// <summary>
        /// A program's client, as the example's: QUASANIXClient with a FrameworkSettings client
        /// entry, whose ConnectToServer loads the transport by name. It runs in a ClientDomain.
        /// </summary>
        public static (Guid client, string[] ids) GetCommandItems(string configFile, string serverUri)
        {
            // In a ClientDomain this Instance belongs to the freshly loaded assembly, separate
            // from any client of the default context.
            var client = QUASANIXClient.Instance;
            client.Initialize(new ClientTypeAutomation(), "Test", null, null, null, null, null, null,
                ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFile }, ConfigurationUserLevel.None));
            try
            {
                client.ConnectToServer(serverUri, false);
                var comm = client.QUASANIXCommClient;
                comm.Subscribe(new List<DataType> { DataType.GetDataType<GetCommandItemsEventData>() });
                // A command that times out yields null ids through the null-conditional, which the
                // caller's NotEmpty rejects.
                return (comm.ClientID.ID, comm.ProcessCommand<GetCommandItemsEventData>(new GetCommandItemsCmdData(), 10000)?.CommandItems.Select(o => o.ID).ToArray());
            }
            finally
            {
                client.Dispose();
            }
        }

        [Fact]
        public void AnEventPublishedOnTheServerReachesASubscribedClientAndItsDataStore()
        {
            var server = FrameworkServer.Listening();
            using (var client = new TestClient())
            {
                // NoteEventData is not in this list, so the note published below must never
                // arrive.
                client.Comm.Subscribe(new List<DataType> { DataType.GetDataType<ReadingEventData>(), DataType.GetDataType<DataStoreChangedEventData<ReadingEventData>>() }, null);

                server.EventService.Publish(new NoteEventData());
                // Adding 100 to the stored value, or to 0 when none is stored, makes the reading
                // differ from the store, so it counts as a change.
                var reading = new ReadingEventData { Value = (server.DataStore.GetData<ReadingEventData>()?.Value ?? 0) + 100 };
                server.EventService.Publish(reading);

                FrameworkServer.WaitFor(() => client.DataStore.GetData<ReadingEventData>()?.Value == reading.Value);
                FrameworkServer.WaitFor(() => client.Received.OfType<ReadingEventData>().Any(o => o.Value == reading.Value));
                Assert.Empty(client.Received.OfType<NoteEventData>());
                // GetDataStoreData reads the client's store by DataType and must hold the
                // reading's value.
                Assert.Equal(reading.Value, ((ReadingEventData)client.Comm.GetDataStoreData(DataType.GetDataType<ReadingEventData>())).Value);
            }
        }

        [Fact]
        public void AScanPublishedOnTheServerReachesAClientThatSubscribedToSpectraWhole()
        {
            var server = FrameworkServer.Listening();
            using (var client = new TestClient())
            {
                // Subscribes to spectra as a whole rather than by a list of types.
                client.Comm.SubscribeSpectrum();
                server.EventService.Publish(new SpectrumEventData
                {
                    Header = new SpectrumHeader { IPCData = new byte[] { 1 } },
                    Data = { new SpectrumXYDataParts { Data = new byte[] { 2 } }, new SpectrumXYDataParts { Data = new byte[] { 3 } } },
                    FilterString = "FTMS + p",
                    Trailer = new SpectrumTrailer { ScanNumber = 42 },
                });

                FrameworkServer.WaitFor(() => client.Received.OfType<SpectrumEventData>().Any());
                // Single: the two data parts arrive inside one event, and their bytes 2 and 3
                // concatenate in order.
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
            // With reconnect set, the client connects again without being told to after the server
            // restarts.
            using (var client = new TestClient(reconnect: true))
            {
                client.Comm.Subscribe(new List<DataType> { DataType.GetDataType<NoteEventData>() }, null);
                var first = client.Comm.ClientID;
                bool reconnected = false;
                client.Comm.Connected += () => reconnected = true;

                server.StopService(TimeSpan.FromSeconds(1));
                server.StartService();
                FrameworkServer.WaitFor(() => reconnected);
                // The reconnection is a new connection, so the server hands out a new ClientID.
                Assert.NotEqual(first, client.Comm.ClientID);

                // A fresh RequestingCommandID marks this note among all received events; its
                // arrival shows the NoteEventData subscription was restored.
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
                // The owner takes exclusive access; the finally below gives it back so later tests
                // in the collection find it free.
                Assert.True(owner.Comm.GetExclusiveAccess());
                try
                {
                    Assert.False(other.Comm.GetExclusiveAccess());
                    Assert.False(other.Comm.IsAccessOwner());
                    // Without access the other client can neither take it nor start a session,
                    // which yields null.
                    Assert.Null(other.Comm.StartSession(new SessionTypeAutomation()));

                    var session = owner.Comm.StartSession(new SessionTypeAutomation());
                    Assert.NotNull(session);
                    // Ending the owner's session is refused to the other client and leaves it in
                    // progress.
                    Assert.False(other.Comm.EndSession(new SessionTypeAutomation(), session));
                    Assert.True(other.Comm.IsSessionInProgress(new SessionTypeAutomation()));

                    // A command whose ExclusiveAccessRequired is true throws for the client
                    // without access and goes through for the owner.
                    Assert.Throws<QUASANIXFrameworkException>(() => other.Comm.SendCommand(new ExclusivePingCmdData()));
                    owner.Comm.SendCommand(new ExclusivePingCmdData());

                    Assert.True(owner.Comm.EndSession(new SessionTypeAutomation(), session));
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
                // Not in a using block: it is disposed mid-test so the other client can observe
                // what the disconnect frees.
                var owner = new TestClient();
                Assert.True(owner.Comm.GetExclusiveAccess());
                // Asking again while already owning access still returns true.
                Assert.True(owner.Comm.GetExclusiveAccess());
                Assert.NotNull(owner.Comm.StartSession(new SessionTypeAutomation()));

                owner.Dispose();

                // Checked straight after Dispose, with no wait: access is free and no session
                // remains.
                Assert.True(other.Comm.IsExclusiveAccessAvailable());
                Assert.Null(other.Comm.GetSessionInProgress());
                Assert.True(other.Comm.GetExclusiveAccess());
                // Released at once so the access is free for the rest of the collection.
                Assert.True(other.Comm.ReleaseExclusiveAccess());
            }
        }
    }
}
