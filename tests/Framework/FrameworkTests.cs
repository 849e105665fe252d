/*
 * Tests the process-wide server's event service, data store and start-stop cycle, the MEF
 * container's rebuild, and how a client transport matches command replies. The tests that use the
 * server's event service or data store remove their subscriptions and handlers in a finally block.
 * The last test instead builds its own queue, store and event service around a transport that
 * answers commands itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common;
using Brimerel.QUASANIX.Framework;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.DataStore;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.MessageHandlers;
using Brimerel.QUASANIX.Framework.MessageQueue;
using Xunit;

namespace QUASANIX.Tests.Framework
{
    /// <summary>
    /// Joins the collection whose tests share the one server and run without parallelism.
    /// </summary>
    [Collection(FrameworkServerCollection.Name)]
    public class FrameworkTests
    {
        /// <summary>
        /// Records events in arrival order; the tests assert right after Publish, so they rely on
        /// delivery having finished when Publish returns.
        /// </summary>
        private sealed class Listener : IEventListener
        {
            public readonly List<EventData> Events = new List<EventData>();
            public void OnEvent(EventData eventData) => Events.Add(eventData);
        }

        [Fact]
        public void EventServiceDeliversAPublishedEventToItsSubscribers()
        {
            var eventService = FrameworkServer.Server.EventService;
            var notes = new Listener();
            // The subscription is by type, so the ReadingEventData published below must not reach
            // this listener, which Assert.Single checks.
            eventService.Subscribe(notes, typeof(NoteEventData));
            try
            {
                var note = new NoteEventData();
                eventService.Publish(note);
                eventService.Publish(new ReadingEventData { Value = -1 });

                Assert.Same(note, Assert.Single(notes.Events));
            }
            finally
            {
                eventService.Unsubscribe(notes, typeof(NoteEventData));
            }
        }

        [Fact]
        public void DataStoreKeepsTheLatestValueAndReportsEachChange()
        {
            var server = FrameworkServer.Server;
            var changes = new List<(EventData oldData, EventData newData)>();
            DataStoreChangedEventHandler onChange = (store, type, oldData, newData) => changes.Add((oldData, newData));
            var published = new Listener();
            server.DataStore.DataStoreChanged += onChange;
            server.EventService.Subscribe(published, typeof(DataStoreChangedEventData<ReadingEventData>));
            try
            {
                // A random value above 1 differs from what earlier tests stored, such as -1, so
                // this first publish counts as a change.
                var first = new ReadingEventData { Value = 1 + new Random().NextDouble() };
                server.EventService.Publish(first);
                // An equal value: IsDataEqual returns true, so no change is reported and the
                // stored object stays first. The three publishes thus give two changes, and in
                // changes[1] first is replaced by second.
                server.EventService.Publish(new ReadingEventData { Value = first.Value });
                var second = new ReadingEventData { Value = first.Value + 1 };
                server.EventService.Publish(second);

                Assert.Same(second, server.DataStore.GetData<ReadingEventData>());
                Assert.Equal(2, changes.Count);
                Assert.Same(first, changes[1].oldData);
                Assert.Same(second, changes[1].newData);
                // Each change also goes out on the event service, the feed of the clients' stores.
                var last = Assert.IsType<DataStoreChangedEventData<ReadingEventData>>(published.Events.Last());
                Assert.Same(second, last.NewEventData);
                Assert.Same(first, last.OldEventData);
            }
            finally
            {
                server.DataStore.DataStoreChanged -= onChange;
                server.EventService.Unsubscribe(published, typeof(DataStoreChangedEventData<ReadingEventData>));
            }
        }

        [Fact]
        public void StopServiceLetsTheServiceStartAgainAndTellsTheClients()
        {
            // Starts the transports on first use only; later tests reuse the running listener.
            var server = FrameworkServer.Listening();
            var client = new TestClient();
            bool disconnected = false;
            client.Comm.Disconnected += () => disconnected = true;

            // The stopped server drops its clients; the flag is set by the client's Disconnected
            // event, which is polled for with WaitFor.
            server.StopService(TimeSpan.FromSeconds(1));
            FrameworkServer.WaitFor(() => disconnected);
            server.StartService();
            // A fresh client after the restart gets a ClientID, which shows the listener accepts
            // connections again.
            using (var again = new TestClient())
            {
                Assert.NotNull(again.Comm.ClientID);
            }

            // The client side runs the same start and stop of its transports.
            QUASANIXClient.Instance.StartService();
            QUASANIXClient.Instance.StopService(TimeSpan.FromSeconds(1));
            QUASANIXClient.Instance.StartService();
            QUASANIXClient.Instance.StopService(TimeSpan.FromSeconds(1));
        }

        [Fact]
        public void MEFFactoryBuildsAContainerAgainAfterDispose()
        {
            // Dropping the container and initialising again with the suite's configuration must
            // yield a new one.
            MEFFactory.Dispose();
            MEFFactory.Initialize("Test", FrameworkServer.Config);
            Assert.NotNull(MEFFactory.Container);
        }

        /// <summary>A transport whose server answers each command at once, or never.</summary>
        private sealed class AnsweringClient : Brimerel.QUASANIX.Framework.WCF.Client.QUASANIXCommClient
        {
            /// <summary>
            /// The event handed back for each command; null means no reply ever comes.
            /// </summary>
            public EventData Answer;

            public AnsweringClient(IMessageQueue<EventData> queue, IClientDataStore store)
                : base(new ClientTypeAutomation(), FrameworkServer.NewEventService(), queue, store)
            {
            }

            /// <summary>
            /// Replies inside SendCommand, so the reply reaches OnEvent before SendCommand returns;
            /// the assertions below show ProcessCommand catches a reply that comes while
            /// SendCommand is still running.
            /// </summary>
            public override void SendCommand(CommandData command)
            {
                if (Answer != null)
                {
                    OnEvent(Answer);
                }
            }
        }

        [Fact]
        public void ProcessCommandTakesItsReplyAndALateReplyReachesStoreAndQueue()
        {
            var received = new List<EventData>();
            var store = new ClientDataStore();
            // Its own queue and event service, not the server's, so what is counted here comes
            // only from this client.
            using (var queue = new MessageQueue<EventData>(MessageType.FromServer, new MessageProcessor<EventData>(new MessageHandlerAccess<EventData>()), FrameworkServer.NewEventService()))
            {
                queue.PostProcessMessage += (type, data) => { lock (received) received.Add(data); };
                var client = new AnsweringClient(queue, store);

                var command = new PingCmdData();
                // RequestingCommandID set to the command's ID is what marks this event as that
                // command's reply.
                var reply = new DataStoreChangedEventData<ReadingEventData>(new ReadingEventData { Value = 1 }, null) { RequestingCommandID = command.CommandID };
                client.Answer = reply;
                Assert.Same(reply, client.ProcessCommand<DataStoreChangedEventData<ReadingEventData>>(command, 5000));
                // A reply taken by ProcessCommand goes no further: the store stays empty.
                Assert.Null(store.GetData<ReadingEventData>());

                var late = new PingCmdData();
                client.Answer = null;
                // No answer within 50 ms gives null.
                Assert.Null(client.ProcessCommand<DataStoreChangedEventData<ReadingEventData>>(late, 50));
                var lateReply = new DataStoreChangedEventData<ReadingEventData>(new ReadingEventData { Value = 2 }, null) { RequestingCommandID = late.CommandID };
                // Once the wait has ended, the reply to late is an ordinary event: it updates the
                // store and passes through the queue.
                client.OnEvent(lateReply);

                Assert.Same(lateReply.NewEventData, store.GetData<ReadingEventData>());
                // The queue posts asynchronously, so the list is locked and polled.
                FrameworkServer.WaitFor(() => { lock (received) return received.Contains(lateReply); });
                lock (received) Assert.DoesNotContain(reply, received);
            }
        }
    }
}
