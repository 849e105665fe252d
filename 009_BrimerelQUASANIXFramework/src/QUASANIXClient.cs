/*
 * Sets up and runs the client side of the messaging framework as one shared instance per process.
 * Initialize builds the event service, data store, session manager and three message queues, using
 * any parts the caller passes, and hands the to-client and from-client queues to
 * QUASANIXCommServerManager. StartService then hosts the service-channel and web-socket servers,
 * both loaded by reflection. ConnectToServer creates one comm client, and that client's connect
 * and disconnect events update IsConnected and per-client-type flags before reaching the public
 * Action fields. Initialize must run first, and Dispose disconnects and then disposes the parts it
 * holds.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Configuration;
using Brimerel.QUASANIX.Framework.Exceptions;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.WCF.Server;
using Brimerel.QUASANIX.Framework.WCF.Client;
using Brimerel.QUASANIX.Framework.DataStore;
using Brimerel.QUASANIX.Framework.SessionAccess;
using Brimerel.QUASANIX.Framework.MessageQueue;
using Brimerel.QUASANIX.Framework.MessageHandlers;
using System.ComponentModel.Composition.Hosting;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.WCF;

namespace Brimerel.QUASANIX.Framework
{
    /// <summary>
    /// Every accessor for the parts throws QUASANIXFrameworkNotInitializedException until
    /// Initialize has completed, so callers must initialize before touching any of them.
    /// </summary>
    public class QUASANIXClient : InfinityMarshalByRefObject, IDisposable
    {
        /// <summary>
        /// This lock guards only the lazy creation in the Instance getter; the setter does not take
        /// it.
        /// </summary>
        private static readonly object _lockObj = new object();

        /// <summary>
        /// Set either lazily by the Instance getter or once through the Instance setter.
        /// </summary>
        private static QUASANIXClient _instance = null;

        /// <summary>
        /// The getter uses double-checked locking, so concurrent first reads still create one
        /// instance.
        /// </summary>
        public static QUASANIXClient Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lockObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new QUASANIXClient();
                        }
                    }
                }
                return _instance;
            }

            // An instance can be injected only before anything reads Instance, because the first
            // read creates one and every later set then throws.
            set
            {
                if (_instance != null)
                {
                    throw new QUASANIXFrameworkException("QUASANIXClient is already created");
                }
                _instance = value;
            }
        }



        /// <summary>
        /// Filled by SetConfig during Initialize, then read by MEFFactory, by the transport choice
        /// in ConnectToServer and by the comm client's Connect.
        /// </summary>
        private System.Configuration.Configuration _config;
        private ClientType _clientType;

        /// <summary>
        /// Processors are kept so Dispose can release them; the event-service and from-server
        /// processors stay null when the caller supplied a ready event service or from-server
        /// queue.
        /// </summary>
        private IMessageProcessor<EventData> _eventServiceMessageProcessor;
        private IMessageProcessor<EventData> _fromServerMessageProcessor;
        private IMessageProcessor<EventData> _toClientMessageProcessor;
        private IMessageProcessor<CommandData> _fromClientMessageProcessor;

        private IEventService _eventService;
        private IClientSessionManager _sessionManager;
        private IMessageQueue<EventData> _fromServerMessageQueue;
        private IClientDataStore _clientDataStore;
        private IMessageQueue<EventData> _toClientMessageQueue;
        private IMessageQueue<CommandData> _fromClientMessageQueue;
        private Brimerel.QUASANIX.Framework.WCF.Client.QUASANIXCommClient _quasanixCommClient;

        /// <summary>
        /// A non-empty list means the service is running, which StartService checks.
        /// </summary>
        private List<ITNGServer> servers = new List<ITNGServer>();
        /// <summary>
        /// An entry appears only after the comm client first reports that client type.
        /// </summary>
        private Dictionary<ClientType, bool> _clientTypeIsConnected = new Dictionary<ClientType, bool>();

        /// <summary>
        /// These start as empty lambdas, so the event handlers below can call them without a null
        /// check.
        /// </summary>
        public Action Connected = () => { };
        public Action Disconnected = () => { };
        public Action<ClientType> ClientTypeConnected = (ClientType e) => { };
        public Action<ClientType> ClientTypeDisconnected = (ClientType e) => { };

        /// <summary>
        /// Private, so instances come only from the Instance getter inside this class or from code
        /// that can reach a private constructor.
        /// </summary>
        private QUASANIXClient()
        {
            if (_instance != null)
            {
                throw new QUASANIXFrameworkException("QUASANIXClient is already created");
            }
            IsInitialized = false;
        }

        public bool IsInitialized { get; private set; }
        public bool IsConnected { get; private set; }

        /// <summary>
        /// The configuration Initialize was given, read by the transports that StartService loads.
        /// </summary>
        internal System.Configuration.Configuration Config => _config;

        /// <summary>
        /// Client types that were never reported, and types that reported a disconnect, both give
        /// false.
        /// </summary>
        public bool IsClientTypeConnected(ClientType ct)
        {
            if (_clientTypeIsConnected.ContainsKey(ct))
            {
                return _clientTypeIsConnected[ct];
            }
            return false;
        }

        public IEventService EventService
        {
            get
            {
                ThrowIfNotInitialized();
                return _eventService;
            }
        }

        public IClientSessionManager SessionManager
        {
            get
            {
                ThrowIfNotInitialized();
                return _sessionManager;
            }
        }

        public IMessageQueue<EventData> FromServerMessageQueue
        {
            get
            {
                ThrowIfNotInitialized();
                return _fromServerMessageQueue;
            }
        }

        public IClientDataStore ClientDataStore
        {
            get
            {
                ThrowIfNotInitialized();
                return _clientDataStore;
            }
        }

        public IMessageQueue<EventData> ToClientMessageQueue
        {
            get
            {
                ThrowIfNotInitialized();
                return _toClientMessageQueue;
            }
        }

        public IMessageQueue<CommandData> FromClientMessageQueue
        {
            get
            {
                ThrowIfNotInitialized();
                return _fromClientMessageQueue;
            }
        }

        /// <summary>
        /// Available only between ConnectToServer and DisconnectFromServer; DisconnectFromServer
        /// sets the field to null again, and this getter then throws.
        /// </summary>
        public ITNGCommClient QUASANIXCommClient
        {
            get
            {
                ThrowIfNotInitialized();
                if (_quasanixCommClient == null)
                {
                    throw new QUASANIXFrameworkException("Client.ConnectToServer not called.");
                }
                return _quasanixCommClient;
            }
        }

        /// <summary>
        /// All of the parts are built internally. Because the processors are null, MEFFactory is
        /// always initialized on this path.
        /// </summary>
        public void Initialize(ClientType clientType, string instrumentFamilyName)
        {
            Initialize(clientType, instrumentFamilyName, (IMessageProcessor<EventData>)null, (IEventService)null, (IClientDataStore)null, (IClientSessionManager)null, (IMessageProcessor<EventData>)null, (IMessageQueue<EventData>)null,
                (IMessageProcessor<EventData>)null, (IMessageProcessor<CommandData>)null, (System.Configuration.Configuration)null);
        }

        /// <summary>
        /// Accepts a ready event service and from-server queue, but the to-client and from-client
        /// processors are passed as null, so MEF is still initialized.
        /// </summary>
        internal void Initialize(ClientType clientType, string instrumentFamilyName,
            IEventService eventService, IClientDataStore clientDataStore, IClientSessionManager clientSessionManager, IMessageQueue<EventData> fromServerMessageQueue, System.Configuration.Configuration config = null)
        {
            Initialize(clientType, instrumentFamilyName, (IMessageProcessor<EventData>)null, eventService, clientDataStore, clientSessionManager, (IMessageProcessor<EventData>)null, fromServerMessageQueue,
                (IMessageProcessor<EventData>)null, (IMessageProcessor<CommandData>)null, config);
        }

        /// <summary>
        /// Accepts processors instead of ready services. It is the only overload that can skip MEF,
        /// and it does so when all four processors are non-null.
        /// </summary>
        public void Initialize(ClientType clientType, string instrumentFamilyName,
            IMessageProcessor<EventData> eventServiceMessageProcessor, IClientDataStore clientDataStore, IClientSessionManager clientSessionManager,
            IMessageProcessor<EventData> fromServerMessageProcessor, IMessageProcessor<EventData> toClientMessageProcessor, IMessageProcessor<CommandData> fromClientMessageProcessor, System.Configuration.Configuration config = null)
        {
            Initialize(clientType, instrumentFamilyName, eventServiceMessageProcessor, (IEventService)null, clientDataStore, clientSessionManager, fromServerMessageProcessor, (IMessageQueue<EventData>)null, toClientMessageProcessor, fromClientMessageProcessor, config);
        }

        /// <summary>
        /// Every overload ends here; each part that is not supplied is built, in an order where
        /// later parts depend on earlier ones.
        /// </summary>
        private void Initialize(ClientType clientType, string instrumentFamilyName,
                IMessageProcessor<EventData> eventServiceMessageProcessor, IEventService eventService, IClientDataStore clientDataStore, IClientSessionManager clientSessionManager,
                IMessageProcessor<EventData> fromServerMessageProcessor, IMessageQueue<EventData> fromServerMessageQueue, IMessageProcessor<EventData> toClientMessageProcessor, IMessageProcessor<CommandData> fromClientMessageProcessor, System.Configuration.Configuration config = null)
        {
            // Initialize may run only once per instance, and never in an AppDomain where QUASANIXServer
            // is already initialized.
            ThrowIfInitialized();
            ThrowIfServerInitialized();

            // This check runs after the two state checks, so a second call throws "already
            // initialized" before a null clientType is reported.
            if (clientType == null)
            {
                throw new ArgumentNullException("clientType");
            }

            // The configuration must be set before MEFFactory.Initialize, which receives _config.
            SetConfig(config);

            _clientType = clientType;

            //Initialize MEF unless all of the customizable objects are passed
            if ((eventService == null && eventServiceMessageProcessor == null)
                || (fromServerMessageQueue == null && fromServerMessageProcessor == null)
                || toClientMessageProcessor == null || fromClientMessageProcessor == null)
            {
                // For example, passing an event service and a from-server queue but no to-client
                // processor still initializes MEF, because a to-client processor is still missing.
                MEFFactory.Initialize(instrumentFamilyName, _config);
            }

            // When no event service is supplied, one is built around the given processor or a new
            // default one, and that processor is recorded for Dispose.
            if (eventService == null)
            {
                _eventServiceMessageProcessor = eventServiceMessageProcessor ??
                    new MessageProcessor<EventData>(new MessageHandlerAccess<EventData>());

                _eventService = new EventService.EventService(_eventServiceMessageProcessor);
            }
            else
            {
                _eventService = eventService;
            }

            _clientDataStore = clientDataStore ?? new ClientDataStore();
            // The default session manager is built on _eventService, so the event service must be
            // resolved first.
            _sessionManager = clientSessionManager ?? new ClientSessionManager(_eventService);

            if (fromServerMessageQueue == null)
            {
                _fromServerMessageProcessor = fromServerMessageProcessor ??
                    new MessageProcessor<EventData>(new MessageHandlerAccess<EventData>());

                // Only this queue is created with true as its last argument; the to-client and
                // from-client queues below pass false.
                _fromServerMessageQueue = new MessageQueue<EventData>(MessageType.FromServer, _fromServerMessageProcessor, _eventService, true);
            }
            else
            {
                _fromServerMessageQueue = fromServerMessageQueue;
            }


            // No overload accepts ready to-client or from-client queues, so both are always
            // created here and both processors are always non-null afterwards.
            _toClientMessageProcessor = toClientMessageProcessor ??
                new MessageProcessor<EventData>(new MessageHandlerAccess<EventData>());

            _toClientMessageQueue = new MessageQueue<EventData>(MessageType.ToClient, _toClientMessageProcessor, _eventService, false);

            _fromClientMessageProcessor = fromClientMessageProcessor ??
                new MessageProcessor<CommandData>(new MessageHandlerAccess<CommandData>());

            _fromClientMessageQueue = new MessageQueue<CommandData>(MessageType.FromClient, _fromClientMessageProcessor, _eventService, false);

            // This runs after both queues exist, because Initialize hands them to the server
            // manager.
            QUASANIXCommServerManager.CreateInstance<QUASANIXCommServerManager>();
            QUASANIXCommServerManager.Instance.Initialize(_clientType, _eventService, _toClientMessageQueue, _fromClientMessageQueue);

            // Set only after every step succeeds, so if any step throws, the accessors keep
            // throwing.
            IsInitialized = true;
        }

        /// <summary>
        /// Both servers start with false and the optional resolver.
        /// </summary>
        public void StartService(DataContractResolver dataContractResolver = null)
        {
            // Only one start is allowed at a time; StopService clears the list, so the service can
            // be started again after a stop.
            if (servers.Count > 0)
            {
                // StopService clears the list, so a new start is allowed after a stop.
                throw new QUASANIXFrameworkException("Service is already running.");
            }
            
            // Assembly.Load throws if an assembly cannot be found, and a missing type name makes
            // GetType return null, which makes CreateInstance throw.
            servers.Add((ITNGServer)Activator.CreateInstance(Assembly.Load("Brimerel.QUASANIX.Framework.WCF").GetType("Brimerel.QUASANIX.Framework.WCF2.Server.TNGWCFServer")));
            servers.Add((ITNGServer)Activator.CreateInstance(Assembly.Load("Brimerel.QUASANIX.Framework.WS").GetType("Brimerel.QUASANIX.Framework.WS.Server.TNGWSServer")));
            // Servers start in the order they were added: service channel first, then web socket.
            servers.ForEach(o => o.Start(false, dataContractResolver));
        }

        /// <summary>
        /// Services are disconnected before the servers stop; each server gets the same timeout,
        /// and clearing the list allows StartService to run again.
        /// </summary>
        public void StopService(TimeSpan timeout)
        {
            QUASANIXCommServerManager.Instance.DisconnectAllServices();
            servers.ForEach(o => o.Stop(timeout));
            servers.Clear();
        }

        /// <summary>
        /// Does nothing when a comm client already exists, so a repeated call keeps the first
        /// connection and ignores its new arguments. The reconnect flag and the client endpoint
        /// names are passed to Connect unchanged.
        /// </summary>
        public void ConnectToServer(string quasanixServerEndpointConfigurationName, bool reconnect, params string[] quasanixClientsEndpointConfigurationNames)
        {
            // This resolver is never assigned, so Connect always receives null for it.
            DataContractResolver knownTypesHelper = null;
            if (string.IsNullOrWhiteSpace(quasanixServerEndpointConfigurationName))
            {
                // The reported parameter name differs from the argument name,
                // quasanixServerEndpointConfigurationName. Empty or whitespace names are rejected too,
                // not only null.
                throw new ArgumentNullException("endpointConfigurationName");
            }

            if (_quasanixCommClient == null)
            {
                var useWebSocket = false;
                // _config is set only by Initialize, so this method needs Initialize to have run.
                var fd = _config.Sections["FrameworkSettings"];
                if (fd != null)
                {
                    // Web socket is chosen only when the section is a
                    // FrameworkConfigurationSection with at least one Client entry; a missing
                    // section, another section type or an empty Client collection all select the
                    // service-channel client.
                    if ((fd as FrameworkConfigurationSection) is FrameworkConfigurationSection fd1)
                    {
                        if (fd1.Client != null && fd1.Client.Count > 0)
                        {                            
                            useWebSocket = true;
                        }
                    }
                }
                // Both constructors receive the client type, event service, from-server queue and
                // data store in that order, so the loaded types must accept these arguments.
                if (useWebSocket)
                {
                    // Both transport types are cast to the service-channel QUASANIXCommClient, so the
                    // web-socket client must derive from that class or the cast throws.
                    _quasanixCommClient = (Brimerel.QUASANIX.Framework.WCF.Client.QUASANIXCommClient)Activator.CreateInstance(
                        Assembly.Load("Brimerel.QUASANIX.Framework.WS").GetType("Brimerel.QUASANIX.Framework.WS.Client.QUASANIXCommClient"), _clientType, _eventService, _fromServerMessageQueue, _clientDataStore);
                }
                else
                {
                    _quasanixCommClient = (Brimerel.QUASANIX.Framework.WCF.Client.QUASANIXCommClient)Activator.CreateInstance(
                        Assembly.Load("Brimerel.QUASANIX.Framework.WCF").GetType("Brimerel.QUASANIX.Framework.WCF2.Client.QUASANIXCommClient"), _clientType, _eventService, _fromServerMessageQueue, _clientDataStore);
                }
             
                // Handlers are attached before Connect, so events raised while connecting are not
                // missed.
                _quasanixCommClient.Connected += ConnectedToServer;
                _quasanixCommClient.Disconnected += DisconnectedFromServer;
                _quasanixCommClient.ClientTypeConnected += ConnectedToClientType;
                _quasanixCommClient.ClientTypeDisconnected += DisconnectedFromClientType;

                _quasanixCommClient.Connect(quasanixServerEndpointConfigurationName, _config, reconnect, knownTypesHelper, quasanixClientsEndpointConfigurationNames);
            }
        }

        /// <summary>
        /// IsConnected is updated before subscribers run, so a subscriber that reads it sees the
        /// new state.
        /// </summary>
        private void ConnectedToServer()
        {
            IsConnected = true;
            Connected();
        }

        private void DisconnectedFromServer()
        {
            IsConnected = false;
            Disconnected();
        }

        /// <summary>
        /// This adds an entry the first time a client type connects; later events overwrite that
        /// entry.
        /// </summary>
        private void ConnectedToClientType(ClientType ct)
        {
            _clientTypeIsConnected[ct] = true;
            ClientTypeConnected(ct);
        }

        private void DisconnectedFromClientType(ClientType ct)
        {
            _clientTypeIsConnected[ct] = false;
            ClientTypeDisconnected(ct);
        }

        /// <summary>
        /// Clearing the field lets a later ConnectToServer build a new client.
        /// </summary>
        public void DisconnectFromServer()
        {
            if (_quasanixCommClient != null)
            {
                _quasanixCommClient.Disconnect();
                _quasanixCommClient = null;
            }
        }

        /// <summary>
        /// Used by every part accessor and by the comm-client getter.
        /// </summary>
        private void ThrowIfNotInitialized()
        {
            if (!IsInitialized)
            {
                throw new QUASANIXFrameworkNotInitializedException();
            }
        }

        private void ThrowIfInitialized()
        {
            if (IsInitialized)
            {
                throw new QUASANIXFrameworkException("Client is already initialized.");
            }
        }

        /// <summary>
        /// Reads QUASANIXServer.Instance, so the server class is consulted each time Initialize
        /// runs.
        /// </summary>
        private void ThrowIfServerInitialized()
        {
            if (QUASANIXServer.Instance.IsInitialized)
            {
                throw new QUASANIXFrameworkException("Client and Server can not be initialized in the same AppDomain.");
            }
        }

        /// <summary>
        /// Without a supplied configuration, the running executable's configuration file is opened.
        /// </summary>
        private void SetConfig(System.Configuration.Configuration config)
        {
            _config = config;

            if (_config == null)
            {
                _config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            }
        }

        /// <summary>
        /// Does nothing before Initialize. The disconnect has its own try block, so a failed
        /// disconnect does not stop the parts from being disposed; within the second block,
        /// however, the first exception skips all the remaining disposals.
        /// </summary>
        public void Dispose()
        {
            if (IsInitialized)
            {
                try
                {
                    DisconnectFromServer();
                }
                catch
                {
                }

                try
                {
                    MEFFactory.Dispose();

                    _eventService.Dispose();
                    _fromServerMessageQueue.Dispose();
                    _toClientMessageQueue.Dispose();
                    _fromClientMessageQueue.Dispose();

                    // These checks matter for the two processors that stay null when the caller
                    // supplied a ready event service or from-server queue.
                    if (_eventServiceMessageProcessor != null)
                        _eventServiceMessageProcessor.Dispose();

                    if (_fromServerMessageProcessor != null)
                        _fromServerMessageProcessor.Dispose();

                    if (_toClientMessageProcessor != null)
                        _toClientMessageProcessor.Dispose();

                    if (_fromClientMessageProcessor != null)
                        _fromClientMessageProcessor.Dispose();

                    // The server manager created during Initialize is disposed last.
                    QUASANIXCommServerManager.Instance.Dispose();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Unlike the part accessors, this getter does not check initialization; it returns
        /// whatever MEFFactory currently holds.
        /// </summary>
        public CompositionContainer MefContainer
        {
            get
            {
                return MEFFactory.Container;
            }
        }
    }
}
