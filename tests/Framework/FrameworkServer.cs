using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Runtime.Serialization;
using System.Threading;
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
    /// QUASANIXServer is one per process, so the tests that use it share it and run alone, after
    /// the parallel ones.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class FrameworkServerCollection
    {
        public const string Name = "QUASANIXServer";
    }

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
    /// The server initialised once for the test run, with a FrameworkSettings configuration whose
    /// message handlers are the framework's and the Common part's, and whose WebSocket listener
    /// is on 127.0.0.1 at a free port.
    /// </summary>
    internal static class FrameworkServer
    {
        private static readonly object _lock = new object();
        private static bool _started;

        public static readonly Configuration Config;
        public static readonly string ServerUri;

        static FrameworkServer()
        {
            int port = Loopback.FreePort();

            ServerUri = "ws://127.0.0.1:" + port + "/quasanix/";
            string file = Path.Combine(Path.GetTempPath(), "QUASANIX.Tests.Framework." + port + ".config");
            File.WriteAllText(file,
                "<configuration><configSections><section name=\"FrameworkSettings\" type=\"Brimerel.QUASANIX.Framework.Configuration.FrameworkConfigurationSection, Brimerel.QUASANIX.Framework\" /></configSections>" +
                "<FrameworkSettings><messageHandlers isEnabled=\"true\"><add assemblyName=\"Brimerel.QUASANIX.Framework.dll\" /><add assemblyName=\"Brimerel.QUASANIX.Common.dll\" /></messageHandlers>" +
                "<server serverListenerPrefix=\"http://127.0.0.1:" + port + "/quasanix/\" instServer=\"true\" />" +
                "<client><add serverUri=\"" + ServerUri + "\" /></client></FrameworkSettings></configuration>");
            Config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);
            // MEF's container is one per process: one the parallel tests made gives way to the server's.
            MEFFactory.Dispose();
            Server.Initialize("Test", null, null, null, null, null, null, null, null, Config);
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
            Comm = new Brimerel.QUASANIX.Framework.WS.Client.QUASANIXCommClient(new ClientTypeAutomation(), eventService, _queue, DataStore);
            Comm.Connect(FrameworkServer.ServerUri, FrameworkServer.Config, reconnect, null);
        }

        public void Dispose()
        {
            Comm.Disconnect();
            _queue.Dispose();
        }
    }

    /// <summary>
    /// Client and server are refused in one app domain, so a program's client runs in a load
    /// context of its own that loads the suite's assemblies anew, as in a process of its own.
    /// </summary>
    internal sealed class ClientDomain : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return File.Exists(file) ? LoadFromAssemblyPath(file) : null;
        }
    }
}
