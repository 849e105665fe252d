using System;
using System.Collections.Concurrent;

using Brimerel.QUASANIX.Framework.Common;


namespace Brimerel.QUASANIX.Framework.DataStore
{
    /// <summary>
    /// Provides an implementation for the <see cref="IClientDataStore"/>
    /// interface that keeps a local copy of the data store items.
    /// </summary>
    internal sealed class ClientDataStore : InfinityMarshalByRefObject, IClientDataStore
    {
        /// <summary>
        /// Local copy keyed by the data type T of each DataStoreChangedEventData&lt;T&gt; received,
        /// not by the change event's own type.
        /// </summary>
        private ConcurrentDictionary<Type, EventData> _typeEventData = new ConcurrentDictionary<Type, EventData>();

        /// <summary>
        /// Retrieves the data for the specified type from the data store.
        /// </summary>
        /// <param name="type">
        /// If the type is a child or grandchild of EventData,
        /// the DataStore will first attempt to retrieve the _most_ derived type given.
        /// </param>
        /// <returns> Returns the data for the specified type.</returns>
        public EventData this[Type type]
        {
            get
            {
                EventData eventData = null;
                // Returns null when nothing is stored for the type. There is no provider fallback
                // here, unlike DataStore.
                _typeEventData.TryGetValue(type, out eventData);
                return eventData;
            }

            private set
            {
                _typeEventData[type] = value;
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
        /// Updates the <see cref="DataStore"/> with <paramref name="eventDataWithDataStoreChangedEventData"/>.
        /// If the data exists in the store, the new value will be set. If the data does not exist,
        /// the data is added to the store.
        /// </summary>
        /// <param name="eventDataWithDataStoreChangedEventData">An instance of <see cref="DataStoreChangedEventData{T}"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// If 'eventDataWithDataStoreChangedEventData' is null.
        /// </exception>
        public void AddData(EventData eventDataWithDataStoreChangedEventData)
        {
            if (eventDataWithDataStoreChangedEventData == null)
            {
                throw new ArgumentNullException("eventDataWithDataStoreChangedEventData");
            }

            // Only closed DataStoreChangedEventData<T> types give a data type; any other event
            // data is ignored without error.
            Type dataType = GetDataStoreDataType(eventDataWithDataStoreChangedEventData.GetType());
            if (dataType != null)
            {
                // The cast succeeds because DataStoreChangedEventData<T> implements
                // IDataStoreChangedEventData.
                IDataStoreChangedEventData eventData = eventDataWithDataStoreChangedEventData as IDataStoreChangedEventData;
                EventData newEd = eventData.NewEventData;
                // A change with no new value means the entry was removed at the source, so it is
                // removed here too.
                if (newEd != null)
                {
                    this[dataType] = eventData.NewEventData;
                }
                else
                {
                    EventData removeResult = null;
                    _typeEventData.TryRemove(dataType, out removeResult);
                }
            }
        }

        /// <summary>
        /// Removes the specified type from the store.
        /// </summary>
        /// <param name="typeWithDataStoreChangedEventData">
        /// Implementation expects this type to be an instance of <see cref="DataStoreChangedEventData{T}"/>
        /// </param>
        public void RemoveData(Type typeWithDataStoreChangedEventData)
        {
            // Expects the change-event type, e.g. DataStoreChangedEventData<SessionEventData>, and
            // removes the SessionEventData entry; any other type does nothing.
            Type dataType = GetDataStoreDataType(typeWithDataStoreChangedEventData);
            if (dataType != null)
            {
                EventData removeResult = null;
                _typeEventData.TryRemove(dataType, out removeResult);
            }
        }

        private bool IsTypeWithDataStoreChangedEventData(Type type)
        {
            // Non-generic types cannot be DataStoreChangedEventData<T>, and
            // GetGenericTypeDefinition would throw on them.
            return type.IsGenericType ? typeof(DataStoreChangedEventData<>) == type.GetGenericTypeDefinition() : false;
        }

        private Type GetDataStoreDataType(Type type)
        {
            if (IsTypeWithDataStoreChangedEventData(type))
            {
                return type.GenericTypeArguments[0];
            }

            return null;
        }
    }
}
