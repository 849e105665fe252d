using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading;
using Brimerel.QUASANIX.Framework;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.DataStore;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.MessageHandlers;
using Brimerel.QUASANIX.Framework.MessageQueue;
using Brimerel.QUASANIX.Framework.SessionAccess;
using Xunit;

namespace QUASANIX.Tests.Framework
{
    /// <summary>
    /// QUASANIXServer is one per process, so the tests that use it share it and run alone, after
    /// the parallel ones.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class FrameworkServerCollection
    {
        public const string Name = "QUASANIXServer";
    }

    [DataContract]
    public class TestClientType : ClientType { }

    [DataContract]
    public class TestSessionType : SessionType { }

    /// <summary>A reading the data store keeps; equal when the value is.</summary>
    [DataContract]
    public class ReadingEventData : EventData
    {
        [DataMember] public double Value;
        public override bool DataStoreStorageRequired => true;
        public override bool IsDataEqual(EventData data) => data is ReadingEventData r && r.Value == Value;
    }

    [DataContract]
    public class NoteEventData : EventData { }

    [DataContract]
    public class PingCmdData : CommandData { }

    [DataContract]
    public class ExclusivePingCmdData : CommandData
    {
        public override bool ExclusiveAccessRequired => true;
    }

    /// <summary>
    /// The server initialised once for the test run, with services joined as Initialize joins
    /// its defaults and handed in, and a FrameworkSettings configuration whose WebSocket listener
    /// is on 127.0.0.1 at a free port.
    /// </summary>
    internal static class FrameworkServer
    {
        private static readonly object _lock = new object();
        private static bool _started;

        public static readonly Configuration Config;
        public static readonly string ServerUri;
        public static readonly IDataStore DataStore;
        public static readonly IAccessManager AccessManager;
        public static readonly ISessionManager SessionManager;

        static FrameworkServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            ServerUri = "ws://127.0.0.1:" + port + "/quasanix/";
            string file = Path.Combine(Path.GetTempPath(), "QUASANIX.Tests.Framework." + port + ".config");
            File.WriteAllText(file,
                "<configuration><configSections><section name=\"FrameworkSettings\" type=\"Brimerel.QUASANIX.Framework.Configuration.FrameworkConfigurationSection, Brimerel.QUASANIX.Framework\" /></configSections>" +
                "<FrameworkSettings><messageHandlers isEnabled=\"true\"><add assemblyName=\"Brimerel.QUASANIX.Framework.dll\" /></messageHandlers>" +
                "<server serverListenerPrefix=\"http://127.0.0.1:" + port + "/quasanix/\" instServer=\"true\" />" +
                "<client><add serverUri=\"" + ServerUri + "\" /></client></FrameworkSettings></configuration>");
            Config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);

            MEFFactory.Initialize("Test", Config);
            var eventService = NewEventService();
            DataStore = new Brimerel.QUASANIX.Framework.DataStore.DataStore(eventService);
            AccessManager = new AccessManager(eventService);
            SessionManager = new SessionManager(AccessManager, eventService, DataStore);
            Server.Initialize("Test", eventService, DataStore, AccessManager, SessionManager, null, null, Config);
        }

        public static QUASANIXServer Server => QUASANIXServer.Instance;

        public static IEventService NewEventService()
        {
            return new Brimerel.QUASANIX.Framework.EventService.EventService(new MessageProcessor<EventData>(new MessageHandlerAccess<EventData>()));
        }

        /// <summary>The server with its transports started.</summary>
        public static QUASANIXServer Listening()
        {
            lock (_lock)
            {
                if (!_started)
                {
                    Server.StartService();
                    _started = true;
                }
            }
            return Server;
        }

        public static void WaitFor(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// A client joined as QUASANIXClient.Initialize and ConnectToServer join it, on the WebSocket
    /// transport, recording what comes out of its from-server queue.
    /// </summary>
    internal sealed class TestClient : IDisposable
    {
        public readonly Brimerel.QUASANIX.Framework.WS.Client.QUASANIXCommClient Comm;
        public readonly IClientDataStore DataStore = new ClientDataStore();
        public readonly ConcurrentQueue<EventData> Received = new ConcurrentQueue<EventData>();
        private readonly IMessageQueue<EventData> _queue;

        public TestClient(bool reconnect = false)
        {
            var eventService = FrameworkServer.NewEventService();
            _queue = new MessageQueue<EventData>(MessageType.FromServer, new MessageProcessor<EventData>(new MessageHandlerAccess<EventData>()), eventService, true);
            _queue.PostProcessMessage += (type, data) => Received.Enqueue(data);
            Comm = new Brimerel.QUASANIX.Framework.WS.Client.QUASANIXCommClient(new TestClientType(), eventService, _queue, DataStore);
            Comm.Connect(FrameworkServer.ServerUri, FrameworkServer.Config, reconnect, null);
        }

        public void Dispose()
        {
            Comm.Disconnect();
            _queue.Dispose();
        }
    }
}
