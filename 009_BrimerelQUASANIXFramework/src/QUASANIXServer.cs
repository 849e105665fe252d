/*
 * Builds and holds the server side's framework services: event service, data store, access and
 * session managers, four message queues and a spectrum cache. Initialize takes whatever services
 * or message processors the caller supplies and builds a default for each one left null. When any
 * of several key services is missing, it first initializes MEFFactory with the instrument family
 * name and configuration. Defaults are built in dependency order: the event service first, because
 * the data store, access manager, session manager and every default queue take it. The finished
 * services are then handed to the comm server manager. After that, StartService loads and starts
 * the transport servers, StopService disconnects and stops them, and Dispose stops and disposes
 * everything.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Runtime.Serialization;

using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.DataStore;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.Exceptions;
using Brimerel.QUASANIX.Framework.Log;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.MessageHandlers;
using Brimerel.QUASANIX.Framework.MessageQueue;
using Brimerel.QUASANIX.Framework.SessionAccess;
using Brimerel.QUASANIX.Framework.Spectrum;
using Brimerel.QUASANIX.Framework.WCF.Server;

namespace Brimerel.QUASANIX.Framework
{
    /// <summary>
    /// Process-wide server singleton holding the framework services. Initialize must succeed once
    /// before any service property is read, and it is refused if a QUASANIXClient is already initialized
    /// in the same AppDomain.
    /// </summary>
    public class QUASANIXServer : InfinityMarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Guards only the creation inside the Instance getter; the setter and the constructor do
        /// not take it.
        /// </summary>
        private static object _lockObj = new object();
        private static QUASANIXServer _instance = null;

        System.Configuration.Configuration _config;

        /// <summary>
        /// Each processor field stays null when the caller supplied the service or queue it would
        /// feed, because Initialize builds a processor only on the path that builds that service or
        /// queue. Dispose checks for null before disposing each one.
        /// </summary>
        IMessageProcessor<EventData> _eventServiceMessageProcessor;
        IMessageProcessor<InstrumentData> _toInstrumentMessageProcessor;
        IMessageProcessor<InstrumentData> _fromInstrumentMessageProcessor;
        IMessageProcessor<EventData> _toClientMessageProcessor;
        IMessageProcessor<CommandData> _fromClientMessageProcessor;

        IEventService _eventService;
        IDataStore _dataStore;
        IAccessManager _accessManager;
        ISessionManager _sessionManager;

        IMessageQueue<InstrumentData> _toInstrumentMessageQueue;
        IMessageQueue<InstrumentData> _fromInstrumentMessageQueue;
        IMessageQueue<EventData> _toClientMessageQueue;
        IMessageQueue<CommandData> _fromClientMessageQueue;

        ISpectrumDataCache _spectrumDataCache;

        public static QUASANIXServer Instance
        {
            get
            {
                // Double-checked creation. The outer test skips the lock on ordinary reads, and
                // the inner test stops two threads that both saw null from each creating an
                // instance.
                if (_instance == null)
                {
                    lock (_lockObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new QUASANIXServer();
                        }
                    }
                }
                return _instance;
            }
            set
            {
                // Replacement is allowed only while no instance exists. Any earlier read of the
                // getter creates one, so the setter works only before the first read.
                if (_instance != null)
                {
                    throw new QUASANIXFrameworkException("QUASANIXServer is already created.");
                }
                else
                {
                    _instance = value;
                }
            }
        }

        /// <summary>
        /// Transport servers created by StartService. A non-empty list means the service is
        /// running; StopService empties it.
        /// </summary>
        List<ITNGServer> servers = new List<ITNGServer>();

        private QUASANIXServer()
        {
            if (_instance != null)
            {
                throw new QUASANIXFrameworkException("QUASANIXServer is already created.");
            }
            else
            {
                // Every service accessor throws until Initialize sets this to true.
                IsInitialized = false;
            }
        }

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// The configuration Initialize was given, read by the transports that StartService loads.
        /// </summary>
        internal System.Configuration.Configuration Config => _config;

        /// <summary>
        /// Each service accessor throws QUASANIXFrameworkNotInitializedException until Initialize has
        /// finished.
        /// </summary>
        public IEventService EventService
        {
            get
            {
                ThrowIfNotInitialized();
                return _eventService;
            }
        }

        public IDataStore DataStore
        {
            get
            {
                ThrowIfNotInitialized();
                return _dataStore;
            }
        }

        public IAccessManager AccessManager
        {
            get
            {
                ThrowIfNotInitialized();
                return _accessManager;
            }
        }

        public ISessionManager SessionManager
        {
            get
            {
                ThrowIfNotInitialized();
                return _sessionManager;
            }
        }

        public IMessageQueue<InstrumentData> ToInstrumentMessageQueue
        {
            get
            {
                ThrowIfNotInitialized();
                return _toInstrumentMessageQueue;
            }
        }

        public IMessageQueue<InstrumentData> FromInstrumentMessageQueue
        {
            get
            {
                ThrowIfNotInitialized();
                return _fromInstrumentMessageQueue;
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

        public ISpectrumDataCache SpectrumDataCache
        {
            get
            {
                ThrowIfNotInitialized();
                return _spectrumDataCache;
            }
        }

        public void Initialize(string instrumentFamilyName)
        {
            // Every service argument is null, so each service gets a default and MEFFactory is
            // always initialized.
            Initialize(instrumentFamilyName, null, null, null, null, null, null, null, null, null, null, null, null, null); //default
        }

        internal void Initialize(string instrumentFamilyName, IEventService eventService, IDataStore dataStore, IAccessManager accessManager, ISessionManager sessionManager, IMessageQueue<InstrumentData> toInstrumentMessageQueue, IMessageQueue<InstrumentData> fromInstrumentMessageQueue, System.Configuration.Configuration config = null)
        {
            // The client-facing processors are passed as null here, so the MEF condition in the
            // full overload is always true on this path.
            Initialize(instrumentFamilyName, null, eventService, dataStore, accessManager, sessionManager, null, toInstrumentMessageQueue, null, fromInstrumentMessageQueue, null, null, null, config);
        }

        public void Initialize(string instrumentFamilyName, IMessageProcessor<EventData> eventServiceMessageProcessor, IDataStore dataStore, IAccessManager accessManager, ISessionManager sessionManager, IMessageProcessor<InstrumentData> toInstrumentMessageProcessor, IMessageProcessor<InstrumentData> fromInstrumentMessageProcessor, IMessageProcessor<EventData> toClientMessageProcessor, IMessageProcessor<CommandData> fromClientMessageProcessor, System.Configuration.Configuration config = null)
        {
            // The event service, both instrument queues and the spectrum cache are passed as null.
            // The queues are therefore always built around the given processors, or around
            // defaults where a processor is null.
            Initialize(instrumentFamilyName, eventServiceMessageProcessor, null, dataStore, accessManager, sessionManager, toInstrumentMessageProcessor, null, fromInstrumentMessageProcessor, null, toClientMessageProcessor, fromClientMessageProcessor, null, config);
        }

        void Initialize(string instrumentFamilyName, IMessageProcessor<EventData> eventServiceMessageProcessor, IEventService eventService, IDataStore dataStore, IAccessManager accessManager, ISessionManager sessionManager, IMessageProcessor<InstrumentData> toInstrumentMessageProcessor, IMessageQueue<InstrumentData> toInstrumentMessageQueue, IMessageProcessor<InstrumentData> fromInstrumentMessageProcessor, IMessageQueue<InstrumentData> fromInstrumentMessageQueue, IMessageProcessor<EventData> toClientMessageProcessor, IMessageProcessor<CommandData> fromClientMessageProcessor, ISpectrumDataCache spectrumDataCache, System.Configuration.Configuration config = null)
        {
            // Both checks run before anything is assigned, so a rejected call leaves the existing
            // state untouched.
            ThrowIfInitialized();
            ThrowIfClientInitialized();

            // Must run before MEFFactory.Initialize, which reads _config.
            SetConfig(config);

            // The access manager, session manager and spectrum cache are not part of this test.
            // For example, a caller that supplies the data store, the event processor, both
            // instrument processors and both client processors skips MEF even if the other three
            // are null.
            if (dataStore == null ||
                (eventService == null && eventServiceMessageProcessor == null) ||
                (toInstrumentMessageQueue == null && toInstrumentMessageProcessor == null) ||
                (fromInstrumentMessageQueue == null && fromInstrumentMessageProcessor == null) ||
                toClientMessageProcessor == null ||
                fromClientMessageProcessor == null)
            {
                //any of the Framework Services is not passed by API, so initialize default
                MEFFactory.Initialize(instrumentFamilyName, _config);
            }

            if (eventService == null)
            {
                // A supplied event service is used as is and no event processor is created.
                // Otherwise a given processor is wrapped, or a default one is built over a new
                // MessageHandlerAccess.
                _eventServiceMessageProcessor = (eventServiceMessageProcessor == null ? new MessageProcessor<EventData>(new MessageHandlerAccess<EventData>()) : eventServiceMessageProcessor);
                _eventService = new EventService.EventService(_eventServiceMessageProcessor);
            }
            else
            {
                _eventService = eventService;
            }

            // The order of these three lines matters. The data store and access manager need
            // _eventService, and the session manager needs both of them, so they must be assigned
            // in this sequence.
            _dataStore = dataStore == null ? new DataStore.DataStore(_eventService) : dataStore;
            _accessManager = accessManager == null ? new SessionAccess.AccessManager(_eventService) : accessManager;
            _sessionManager = sessionManager == null ? new SessionAccess.SessionManager(_accessManager, _eventService, _dataStore) : sessionManager;

            // A supplied queue wins over a supplied processor. In that case the processor argument
            // is ignored and the processor field stays null.
            if (toInstrumentMessageQueue == null)
            {
                _toInstrumentMessageProcessor = (toInstrumentMessageProcessor == null ? new MessageProcessor<InstrumentData>(new MessageHandlerAccess<InstrumentData>()) : toInstrumentMessageProcessor);
                _toInstrumentMessageQueue = new MessageQueue<InstrumentData>(MessageType.ToInstrument, _toInstrumentMessageProcessor, _eventService);
            }
            else
            {
                _toInstrumentMessageQueue = toInstrumentMessageQueue;
            }

            if (fromInstrumentMessageQueue == null)
            {
                _fromInstrumentMessageProcessor = (fromInstrumentMessageProcessor == null ? new MessageProcessor<InstrumentData>(new MessageHandlerAccess<InstrumentData>()) : fromInstrumentMessageProcessor);
                _fromInstrumentMessageQueue = fromInstrumentMessageQueue == null ? new MessageQueue<InstrumentData>(MessageType.FromInstrument, _fromInstrumentMessageProcessor, _eventService) : fromInstrumentMessageQueue;
            }
            else
            {
                _fromInstrumentMessageQueue = fromInstrumentMessageQueue;
            }

            // The client queues are always created here, because no overload accepts a ready-made
            // queue for them. Only their processors can be supplied.
            _toClientMessageProcessor = (toClientMessageProcessor == null ? new MessageProcessor<EventData>(new MessageHandlerAccess<EventData>()) : toClientMessageProcessor);
            _toClientMessageQueue = new MessageQueue<EventData>(MessageType.ToClient, _toClientMessageProcessor, _eventService);

            _fromClientMessageProcessor = (fromClientMessageProcessor == null ? new MessageProcessor<CommandData>(new MessageHandlerAccess<CommandData>()) : fromClientMessageProcessor);
            _fromClientMessageQueue = new MessageQueue<CommandData>(MessageType.FromClient, _fromClientMessageProcessor, _eventService);

            _spectrumDataCache = (spectrumDataCache == null ? new SpectrumDataCache() : spectrumDataCache);

            // The manager is created as the instrument-comm subtype and then given the finished
            // services. QUASANIXCommServer reaches it for AddService, RemoveService and
            // SendCommand.
            QUASANIXCommServerManager.CreateInstance<QUASANIXInstCommServerManager>();
            QUASANIXInstCommServerManager.Instance.Initialize(_eventService, _dataStore, _accessManager, _sessionManager, _toClientMessageQueue, _fromClientMessageQueue, _spectrumDataCache);

            // Set last, so if any earlier step throws, the service accessors keep throwing.
            IsInitialized = true;
        }

        public void StartService(DataContractResolver dataContractResolver = null)
        {
            // A second call without an intervening StopService is refused.
            if (servers.Count > 0)
            {
                throw new QUASANIXFrameworkException("Service is already running.");
            }

            // Each transport is found by assembly name and full type name at run time, so this
            // assembly has no compile-time reference to them. Each must implement ITNGServer.
            servers.Add((ITNGServer)Activator.CreateInstance(System.Reflection.Assembly.Load("Brimerel.QUASANIX.Framework.WCF").GetType("Brimerel.QUASANIX.Framework.WCF2.Server.TNGWCFServer")));
            servers.Add((ITNGServer)Activator.CreateInstance(System.Reflection.Assembly.Load("Brimerel.QUASANIX.Framework.WS").GetType("Brimerel.QUASANIX.Framework.WS.Server.TNGWSServer")));

            // All servers are created before any is started. Every server gets the same resolver,
            // which may be null.
            servers.ForEach(o => o.Start(true, dataContractResolver));
        }

        public void StopService(TimeSpan timeout)
        {
            // Client comm services are disconnected before the transports stop.
            QUASANIXInstCommServerManager.Instance.DisconnectAllServices();
            servers.ForEach(o => o.Stop(timeout));
            // Emptying the list allows a later StartService to run again.
            servers.Clear();
        }

        void ThrowIfNotInitialized()
        {
            if (!IsInitialized)
            {
                throw new QUASANIXFrameworkNotInitializedException();
            }
        }

        void ThrowIfInitialized()
        {
            if (IsInitialized)
            {
                throw new QUASANIXFrameworkException("Server is already initialized.");
            }
        }

        void ThrowIfClientInitialized()
        {
            // Enforces the AppDomain rule from the class summary by asking the client singleton
            // for its state.
            if (QUASANIXClient.Instance.IsInitialized)
            {
                throw new QUASANIXFrameworkException("Client and Server can not be initialized in the same AppDomain");
            }
        }

        void SetConfig(System.Configuration.Configuration config)
        {
            _config = config;

            // With no configuration passed in, the running executable's own configuration file is
            // used.
            if (_config == null)
            {
                _config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            }
        }

        public void Dispose()
        {
            // Does nothing if Initialize never completed, so disposing an uninitialized server is
            // harmless.
            if (IsInitialized)
            {
                try
                {
                    // Uses a one-second timeout and ignores any failure, so teardown continues
                    // even if the transports cannot stop cleanly.
                    StopService(TimeSpan.FromSeconds(1));
                }
                catch { }

                try
                {
                    // Services passed into Initialize are disposed here as well, so the server
                    // owns them. Everything sits in one try block, so an exception from any
                    // Dispose call skips all the calls after it.
                    MEFFactory.Dispose();
                    _dataStore.Dispose();
                    _eventService.Dispose();
                    _toInstrumentMessageQueue.Dispose();
                    _fromInstrumentMessageQueue.Dispose();
                    _toClientMessageQueue.Dispose();
                    _fromClientMessageQueue.Dispose();

                    if (_eventServiceMessageProcessor != null)
                        _eventServiceMessageProcessor.Dispose();
                    if (_toInstrumentMessageProcessor != null)
                        _toInstrumentMessageProcessor.Dispose();
                    if (_fromInstrumentMessageProcessor != null)
                        _fromInstrumentMessageProcessor.Dispose();
                    if (_toClientMessageProcessor != null)
                        _toClientMessageProcessor.Dispose();
                    if (_fromClientMessageProcessor != null)
                        _fromClientMessageProcessor.Dispose();

                    QUASANIXInstCommServerManager.Instance.Dispose();
                }
                catch { }
            }
        }
    }
}
