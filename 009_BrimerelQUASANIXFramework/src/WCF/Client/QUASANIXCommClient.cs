/*
 * Base client linking a process to the server: it receives server events, stores and queues them,
 * assembles spectra sent in pieces, and forwards command calls to a QUASANIXClientSync helper.
 * Incoming EventData passes through OnEvent, where the sync helper can claim command replies
 * before the rest go to the client data store and the from-server queue. A spectrum arrives as a
 * header, any number of XY parts, a filter string and a trailer, and these are joined into one
 * SpectrumEventData that the trailer pushes onto the queue. Most connection, session, subscription
 * and access members are virtual, with empty or default bodies for derived clients to replace.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.DataStore;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.Exceptions;
using Brimerel.QUASANIX.Framework.Log;
using Brimerel.QUASANIX.Framework.MessageHandlers;
using Brimerel.QUASANIX.Framework.MessageQueue;
using Brimerel.QUASANIX.Framework.Spectrum;

namespace Brimerel.QUASANIX.Framework.WCF.Client
{
    public class QUASANIXCommClient : InfinityMarshalByRefObject, ITNGCommClient
    {
        /// <summary>
        /// These callback fields start as empty delegates so they can be invoked without a null
        /// check.
        /// </summary>
        public Action Connected = delegate { };
        public Action Disconnected = delegate { };

        public Action<ClientType> ClientTypeConnected = delegate { };
        public Action<ClientType> ClientTypeDisconnected = delegate { };

        protected ClientType ClientType { get; private set; }
        private IEventService _eventService;
        private IMessageQueue<EventData> _fromServerMessageQueue;
        private IClientDataStore _clientDataStore;
        private QUASANIXClientSync _clientSync;
        /// <summary>
        /// Non-null while connected; Connect(ClientType) uses it to refuse a second connect, and
        /// Disconnect resets it.
        /// </summary>
        private ClientIdentifier _clientID = null;
        /// <summary>
        /// Spectrum being assembled between OnSpecHeader and OnSpecTrailer; null while no spectrum
        /// is open.
        /// </summary>
        private SpectrumEventData _spectrumData = null;

        /// <summary>
        /// Records the reply types subscribed by ProcessCommand so that Unsubscribe can drop them
        /// as well.
        /// </summary>
        private ProcessCommandSubscriptions _processCommandSubscriptions = new ProcessCommandSubscriptions();

        public QUASANIXCommClient(ClientType clientType, IEventService eventService, IMessageQueue<EventData> fromServerMessageQueue, IClientDataStore clientDataStore)
        {
            if (clientType == null)
                throw new ArgumentNullException(nameof(clientType));
            if (eventService == null)
                throw new ArgumentNullException(nameof(eventService));
            if (fromServerMessageQueue == null)
                throw new ArgumentNullException(nameof(fromServerMessageQueue));
            if (clientDataStore == null)
                throw new ArgumentNullException(nameof(clientDataStore));

            ClientType = clientType;
            _eventService = eventService;
            _clientDataStore = clientDataStore;
            _fromServerMessageQueue = fromServerMessageQueue;
            // Lets the queue's preprocessing step raise SpectrumDataReceived for spectra.
            _fromServerMessageQueue.PreProcessMessage += this.PreProcessMessage;

            // QUASANIXClientSync is given this client so it can intercept command replies before they
            // reach the data store or queue.
            _clientSync = new QUASANIXClientSync(this);
        }

        public virtual void Connect(string quasanixServerEndpointConfigurationName, System.Configuration.Configuration config, bool reconnect, DataContractResolver dataContractResolver, params string[] quasanixClientsEndpointConfigurationNames)
        {
            // The configuration must be non-null but is not passed on; the call goes to the
            // overload without it, whose body here is empty.
            if (config == null)
                throw new ArgumentNullException(nameof(config));

            Connect(quasanixServerEndpointConfigurationName, reconnect, dataContractResolver, quasanixClientsEndpointConfigurationNames);
        }

        public virtual void Connect(string quasanixServerEndpointConfigurationName, bool reconnect, DataContractResolver dataContractResolver, params string[] quasanixClientsEndpointConfigurationNames)
        {
        }

        protected void OnServiceClientConnected(ClientType ct)
        {
            ClientTypeConnected(ct);
        }

        protected void OnServiceClientDisconnected(ClientType ct)
        {
            ClientTypeDisconnected(ct);
        }

        /// <summary>
        /// Disconnect() passes true and OnShutdown passes false; this base body ignores the flag,
        /// calls Clean on the sync helper, clears the client ID and raises Disconnected.
        /// </summary>
        protected virtual void Disconnect(bool disconnectFromServer)
        {
            _clientSync.Clean();
            _clientID = null;
            Disconnected();
        }

        /// <summary>
        /// Raised by PreProcessMessage for each SpectrumEventData; starts with an empty handler.
        /// </summary>
        public event SpectrumDataEventHandler SpectrumDataReceived = delegate (SpectrumEventData e) { };

        /// <summary>
        /// Retrieved the Data Types associated with the Event Types that the specified client can process from server
        /// </summary>
        public static List<DataType> GetDataTypes(ClientType destClientType)
        {
            // Asks for the from-server message types handled for the runtime type of
            // destClientType, passing null when destClientType is null, and wraps each type as a
            // DataType.
            var eventDataTypes = MessageHandlerAccess<EventData>.GetMessageTypes(MEF.MessageType.FromServer, destClientType?.GetType());
            return eventDataTypes.ConvertAll(o => DataType.GetDataType(o));
        }

        private void SubscribeProcessCommandReturns<T>(ClientType clientType) where T : EventData
        {
            // Records T under the client type, then subscribes to that single data type through
            // the virtual Subscribe that derived clients supply.
            DataType dataType = _processCommandSubscriptions.AddType<T>(clientType);
            this.Subscribe(new List<DataType>() { dataType }, clientType);
        }

        public void OnEvent(EventData eventData)
        {
            // The sync helper sees every event first; only when it returns false is the event
            // stored in the client data store and queued under its source client type.
            if (_clientSync.ProcessEventData(eventData) == false)
            {
                _clientDataStore.AddData(eventData);
                _fromServerMessageQueue.Add(eventData, eventData.SourceClientType);
            }
        }

        private void PreProcessMessage(MEF.MessageType messageType, EventData data)
        {
            // Only SpectrumEventData raises SpectrumDataReceived; any other data passes through
            // here untouched.
            if ((data is SpectrumEventData spectrumData) == true)
            {
                SpectrumDataReceived(spectrumData);
            }
        }

        /// <summary>
        /// Synchronized locks on this instance, so the four OnSpec methods never interleave. A new
        /// header starts a fresh spectrum and discards any spectrum still open.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void OnSpecHeader(SpectrumHeader header)
        {
            try
            {
                _spectrumData = new SpectrumEventData();
                _spectrumData.Header = header;
            }
            catch (Exception e)
            {
                // Errors in the OnSpec methods are logged and not rethrown to the caller.
                Logger.LogError("QUASANIXCommClientOnSpecHeaderFailed", "Brimerel.QUASANIX.Framework.QUASANIXCommClient.OnSpecHeader", "QUASANIXCommClient.OnSpecHeader Failed.", e);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void OnSpecTrailer(SpectrumTrailer trailer)
        {
            try
            {
                // A trailer with no preceding header is ignored. Otherwise the spectrum is queued
                // with no client type and the slot is cleared, so parts arriving afterwards are
                // dropped until the next header.
                if (_spectrumData != null)
                {
                    _spectrumData.Trailer = trailer;
                    _fromServerMessageQueue.Add(_spectrumData, null);
                    _spectrumData = null;
                }
            }
            catch (Exception e)
            {
                Logger.LogError("QUASANIXCommClientOnSpecTrailerFailed", "Brimerel.QUASANIX.Framework.QUASANIXCommClient.OnSpecTrailer", "QUASANIXCommClient.OnSpecTrailer Failed.", e);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void OnSpecXYData(SpectrumXYDataParts xyDataParts)
        {
            try
            {
                // XY parts are appended in arrival order; parts received with no open spectrum are
                // dropped.
                if (_spectrumData != null)
                {
                    _spectrumData.Data.Add(xyDataParts);
                }
            }
            catch (Exception e)
            {
                Logger.LogError("QUASANIXCommClientOnSpecXYDataFailed", "Brimerel.QUASANIX.Framework.QUASANIXCommClient.OnSpecXYData", "QUASANIXCommClient.OnSpecXYData Failed.", e);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void OnSpecFilterString(string filterString)
        {
            try
            {
                if (_spectrumData != null)
                {
                    _spectrumData.FilterString = filterString;
                }
            }
            catch (Exception e)
            {
                Logger.LogError("QUASANIXCommClientOnSpecFilterString", "Brimerel.QUASANIX.Framework.QUASANIXCommClient.OnSpecFilterString", "QUASANIXCommClient.OnSpecFilterString Failed.", e);
            }
        }

        public void OnShutdown()
        {
            Disconnect(false);
        }

        public virtual ClientType GetClientType()
        {
            return null;
        }

        public virtual ClientIdentifier Connect(ClientType clientType)
        {
            // Throws when already connected; otherwise this base version returns null without
            // connecting.
            if (_clientID != null)
            {
                throw new QUASANIXFrameworkException("Already connected to server.");
            }

            return null;
        }
        public virtual void Disconnect()
        {
            Disconnect(true);
        }

        public virtual bool IsAlive(ClientType destClientType)
        {
            return false;
        }

        public virtual void Subscribe(ClientType destClientType)
        {
            // Subscribes to every data type that the handlers for destClientType accept from the
            // server.
            var dataTypes = GetDataTypes(destClientType);
            Subscribe(dataTypes, destClientType);
        }

        public virtual void Subscribe(List<DataType> dataTypes, ClientType destClientType)
        {
        }

        public virtual void Unsubscribe(ClientType destClientType)
        {
            var dataTypes = GetDataTypes(destClientType);
            // Adds the reply types that ProcessCommand recorded for this client type, so those are
            // unsubscribed too.
            dataTypes.AddRange(_processCommandSubscriptions.GetDataTypes(destClientType));
            Unsubscribe(dataTypes, destClientType);
            // Clears the recorded reply types for every client type, not only for destClientType.
            _processCommandSubscriptions.Clear();
        }

        public virtual void Unsubscribe(List<DataType> dataTypes, ClientType destClientType)
        {
            // The base version only removes each type's stored data from the client data store.
            dataTypes.ForEach(o => _clientDataStore.RemoveData(o.Type));
        }

        public virtual void SendCommand(CommandData command)
        {
        }

        public virtual SessionIdentifier StartSession(SessionType sessionType)
        {
            return null;
        }

        public virtual bool EndSession(SessionType sessionType, SessionIdentifier sessionID)
        {
            return false;
        }

        public virtual SessionType GetSessionInProgress()
        {
            return null;
        }

        public virtual bool IsSessionInProgress(SessionType sessionType)
        {
            return false;
        }

        public virtual bool IsExclusiveAccessAvailable()
        {
            return false;
        }

        public virtual bool GetExclusiveAccess()
        {
            return false;
        }

        public virtual bool ReleaseExclusiveAccess()
        {
            return false;
        }

        public virtual bool IsAccessOwner()
        {
            return false;
        }

        public virtual EventData GetDataStoreData(DataType dataType)
        {
            // Looks up the data store by the DataType's underlying Type.
            var returnData = _clientDataStore[dataType.Type];
            return returnData;
        }

        public virtual void SubscribeSpectrum()
        {
        }

        public virtual void UnsubscribeSpectrum()
        {
        }

        public T ProcessCommand<T>(CommandData command, int millisecondsTimeout = 15000) where T : EventData
        {
            // create a cache since the logic to dequeue messages requires a data type.
            this.SubscribeProcessCommandReturns<T>(command.DestinationClientType);
            // Hands the command and timeout (15000 ms by default) to the sync helper, which
            // supplies the T result.
            return _clientSync.ProcessCommand<T>(command, millisecondsTimeout);
        }

        public async Task<T> ProcessCommandAsync<T>(CommandData command, int millisecondsTimeout = 15000) where T : EventData
        {
            // create a cache since the logic to dequeue messages requires a data type.
            this.SubscribeProcessCommandReturns<T>(command.DestinationClientType);
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            return await _clientSync.ProcessCommandAsync<T>(command, millisecondsTimeout).ConfigureAwait(false);
        }


        public ClientIdentifier ClientID
        {
            get => _clientID;
            protected set => _clientID = value;
        }

        public T GetDataStoreData<T>() where T : EventData
        {
            // The as cast yields null when the stored value is not a T.
            return GetDataStoreData(DataType.GetDataType(typeof(T))) as T;
        }

        /// <summary>
        /// Keeps reply types per destination client type, with a separate set for a null client
        /// type; every public member locks on the instance.
        /// </summary>
        private class ProcessCommandSubscriptions
        {
            private HashSet<Type> _defaultSubscriptions = new HashSet<Type>();
            private Dictionary<ClientType, HashSet<Type>> _clientTypeSubscriptions = new Dictionary<ClientType, HashSet<Type>>();

            public DataType AddType<T>(ClientType clientType) where T : EventData
            {
                lock (this)
                {
                    var set = GetHashSet(clientType);
                    set.Add(typeof(T));
                    return DataType.GetDataType<T>();
                }
            }

            public List<DataType> GetDataTypes(ClientType clientType)
            {
                lock (this)
                {
                    var set = GetHashSet(clientType);
                    // Returns a new list, so callers can change it without affecting the stored
                    // set.
                    return new List<Type>(set).ConvertAll(o => DataType.GetDataType(o));
                }
            }

            public void Clear()
            {
                lock (this)
                {
                    _defaultSubscriptions.Clear();
                    _clientTypeSubscriptions.Clear();
                }
            }

            /// <summary>
            /// Creates an empty set the first time a client type is used, so even GetDataTypes adds
            /// an entry for a type never seen before; it is called only while the lock is held.
            /// </summary>
            private HashSet<Type> GetHashSet(ClientType clientType)
            {
                if (clientType != null)
                {
                    if (_clientTypeSubscriptions.TryGetValue(clientType, out var set) == false)
                    {
                        set = new HashSet<Type>();
                        _clientTypeSubscriptions[clientType] = set;
                    }
                    return set;
                }
                return _defaultSubscriptions;
            }
        }
    }
}
