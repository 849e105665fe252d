using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Diagnostics;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.Log;
using System.Linq.Expressions;
using System.Reflection;

namespace Brimerel.QUASANIX.Framework.DataStore
{
    /// <summary>
    /// Holds the latest EventData per exact runtime type, fills gaps from data providers and
    /// republishes changes. It is an EventDispatcher for its own subscribers as well as a listener
    /// on the event service.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal sealed class DataStore : EventDispatcher, IEventListener, IDataStore, IDataStoreDiag
    {
        private IEventService _eventService;

        /// <summary>
        /// Holds a map of the data for a given type that is available from the store.
        /// </summary>
        private ConcurrentDictionary<Type, EventData> _typeEventData = new ConcurrentDictionary<Type, EventData>();

        private IDataProvider _dataProvider;

        /// <summary>
        /// Event that is raised when an item in the <see cref="DataStore"/> changes.
        /// This event will only be raised for derived types of <see cref="EventData"/>.
        /// </summary>
        /// <seealso cref="IDataStore.DataStoreChanged"/>
        public event DataStoreChangedEventHandler DataStoreChanged = (dataStore, type, oldData, newData) => { };

        /// <summary>
        /// Retrieves the data for the specified type from the data store.
        /// </summary>
        /// <param name="type">
        /// If the type is a child or grandchild of EventData,
        /// the DataStore will first attempt to retrieve the _most_ derived type given.
        /// </param>
        /// <returns> Returns the data for the specified type.</returns>
        /// <exception cref="ArgumentNullException">
        /// If the type is null.
        /// </exception>
        public EventData this[Type type]
        {
            get
            {
                if (type == null)
                {
                    throw new ArgumentNullException("type");
                }

                // Reading may call a data provider and, through the setter, raise change
                // notifications before returning.
                return GetData(type, true);
            }

            private set
            {
                if (type == null)
                {
                    throw new ArgumentNullException("type");
                }

                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Types that do not require storage are dropped without any notification. Change
                // events never require it, which stops them being stored here and republished.
                if (value.DataStoreStorageRequired)
                {
                    var updateStoreData = true;
                    EventData oldEventData = null;

                    // Check if the Event Data exists in the data store cache.
                    if (_typeEventData.TryGetValue(type, out oldEventData))
                    {
                        // IsDataEqual on the stored value decides whether the change is reported;
                        // with the default comparison two instances of the same type are equal, so
                        // a newer value is ignored unless the type overrides it or sets
                        // AlwaysUpdateDataStore.
                        if (value.AlwaysUpdateDataStore == false)
                        {
                            // Update the data store only if Data is a new one.
                            updateStoreData = (!oldEventData.IsDataEqual(value));
                        }
                    }
                    if (updateStoreData)
                    {
                        // The value is stored before any notification, so handlers and listeners
                        // reading the store see the new value.
                        _typeEventData[type] = value;

                        // Check whether the required a data store changed event or not.
                        if (value.DataStoreChangeEventRequired)
                        {
                            // Notify the DataStore event subscribers.
                            try
                            {
                                // oldEventData is null on the first value for a type.
                                DataStoreChanged(this, type, oldEventData, value);
                            }
                            catch (Exception ex)
                            {
                                Logger.LogError("DataStoreChangedHandlerFailed", typeof(DataStore).FullName, "DataStore.DataStoreChanged Event Handler Threw Exception. Type={0}", ex, type);
                            }

                            // Publish the received event in DataStore separately to it's subscribers
                            Publish(value);

                            // Publish data changed event to Event Service
                            _eventService.Publish(GetEventData(value, oldEventData));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Retrieves the data for the specified type from the data store.
        /// </summary>
        /// <typeparam name="T">
        /// If the type is a child or grandchild of EventData,
        /// the DataStore will first attempt to retrieve the _most_ derived type given.
        /// </typeparam>
        /// <returns>Returns the data for the specified type denoted with type T.</returns>
        public T GetData<T>() where T : EventData
        {
            return this[typeof(T)] as T;
        }

        /// <summary>
        /// Implements the OnEvent method of the IEventListener interface.
        /// This method will be called for all events (i.e. EventData and all derived types from it).
        /// The DataStore uses this information to update the current store of known data,
        /// and it can be retrieved using the <see cref="IDataStore.GetData{T}"/>.
        /// </summary>
        /// <param name="eventData">
        /// The <see cref="EventData"/> to be processed by this method.
        /// </param>
        public void OnEvent(EventData eventData)
        {
            // validate parameters
            if (eventData == null)
            {
                throw new ArgumentNullException("eventData");
            }

            // Keyed by runtime type, so an event is stored under its most derived type only.
            this[eventData.GetType()] = eventData;
        }
        /// <summary>
        /// Retrieves the specified data if available.
        /// </summary>
        /// <param name="type">Expects this type to be derived from <see cref="EventData"/></param>
        /// <param name="requestIfNull">
        /// True: Requests missing data from the data providers.
        /// </param>
        /// <returns>
        /// Returns the specified data.
        /// Null, if specified data is not available.
        /// </returns>
        private EventData GetData(Type type, bool requestIfNull)
        {
            EventData eventData = null;

            _typeEventData.TryGetValue(type, out eventData);

            // A stored value is returned without asking the providers; providers are only asked
            // while nothing is stored.
            if (eventData == null
                && requestIfNull)
            {
                // make request if nothing is there yet
                try
                {
                    // Request the data from the data providers
                    eventData = _dataProvider.GetData(type);

                    if (eventData != null)
                    {
                        if (eventData.DataStoreStorageRequired)
                        {
                            // Storing a provided value raises the same change notifications as a
                            // received event. A value that needs no storage is returned but not
                            // kept, so the provider is asked again next time.
                            this[type] = eventData;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A provider failure is logged and the read returns null rather than throwing.
                    Logger.LogError("DataStoreDataRequestedHandlerFailed", typeof(DataStore).FullName, "DataStore.DataRequested Event Handler Threw Exception. Type={0}", ex, type);
                }
            }

            return eventData;
        }

        /// <summary>
        /// Compiled constructors cached per event type so the reflection and compilation run once
        /// per type.
        /// </summary>
        static ConcurrentDictionary<Type, Func<EventData, EventData, EventData>> _eventDataConverters = new ConcurrentDictionary<Type, Func<EventData, EventData, EventData>>();

        private static EventData GetEventData(EventData newEd, EventData oldEd)
        {
            Type edType = newEd.GetType();
            Func<EventData, EventData, EventData> converter = null;

            if (!(_eventDataConverters.TryGetValue(edType, out converter)))
            {
                converter = GenerateDataStoreChangedExpressionTree(edType);
                // Two threads may both compile a converter for a new type; the last one written
                // wins and both work the same.
                _eventDataConverters[edType] = converter;
            }

            return converter(newEd, oldEd);
        }

        private static Func<EventData, EventData, EventData> GenerateDataStoreChangedExpressionTree(Type eventDataType)
        {
            Type dsType = typeof(DataStoreChangedEventData<>).MakeGenericType(eventDataType);
            // Finds the internal (T newEd, T oldEd) constructor. Example: eventDataType
            // SessionEventData gives new DataStoreChangedEventData<SessionEventData>(newEd as
            // SessionEventData, oldEd as SessionEventData).
            ConstructorInfo dsConstructor = dsType.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new Type[] { eventDataType, eventDataType }, null);
            ParameterExpression newEdParam = Expression.Parameter(typeof(EventData), "newEd");
            ParameterExpression oldEdParam = Expression.Parameter(typeof(EventData), "oldEd");
            // TypeAs turns a null old value into null instead of failing.
            NewExpression newExpr = Expression.New(dsConstructor, Expression.TypeAs(newEdParam, eventDataType), Expression.TypeAs(oldEdParam, eventDataType));
            Func<EventData, EventData, EventData> result = Expression.Lambda<Func<EventData, EventData, EventData>>(newExpr, newEdParam, oldEdParam).Compile();
            return result;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataStore" /> class.
        /// </summary>
        /// <param name="eventService">
        /// Reference to an instance of <see cref="IEventService"/> always available for the lifetime of this instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If the <paramref name="eventService"/> parameter is null.
        /// </exception>
        /// <exception cref="QUASANIXFrameworkException">
        /// Indicates a duplicate entry in the data provider collection.
        /// </exception>
        public DataStore(IEventService eventService)
        {
            // Validate the parameters.
            if (eventService == null)
            {
                throw new ArgumentNullException("eventService");
            }

            // Provider discovery runs before subscribing, so a duplicate provider throws before
            // this store is registered with the service.
            _dataProvider = new DataProvider();

            // Hold the reference to event service.
            _eventService = eventService;

            // Subscribe for all event/type notifications.
            _eventService.SubscribeAll(this);
        }

        /// <summary>
        /// Releases all resources acquired/used throughout the lifetime of this instance.
        /// </summary>
        public override void Dispose()
        {
            // Unsubscribe for all event/type notifications.
            base.Dispose();
            // The store's own subscribers are cleared before it is removed from the event service.
            _eventService.UnsubscribeAll(this);
        }

        // Diagnostic method implementations
        List<Type> IDataStoreDiag.Types
        {
            get
            {
                // A snapshot copy; later changes to the store do not affect the returned list.
                return _typeEventData.Keys.ToList();
            }
        }
        EventData IDataStoreDiag.this[Type type]
        {
            get
            {
                if (type == null)
                {
                    throw new ArgumentNullException("type");
                }

                // Diagnostic reads never call the providers and never raise change notifications.
                return GetData(type, false);
            }
        }
    }
}
