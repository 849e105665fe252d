using System;

using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.DataStore
{
    /// <summary>
    /// This interface provides the same functionality as <see cref="IDataStore"/> with the exception
    /// that the 'set' method is removed, so that classes can only use the store in a read-only capacity, except
    /// when this interface is used for the purposes of updating the store.
    /// </summary>
    /// <seealso cref="IDataStore"/>
    /// <seealso cref="IDataProvider"/>
    public interface IClientDataStore
    {
        #region Public Properties
        /// <summary>
        /// Retrieves the data for the specified type from the data store.
        /// </summary>
        /// <param name="type">
        /// If the type is a child or grandchild of EventData,
        /// the DataStore will first attempt to retrieve the _most_ derived type given.
        /// </param>
        /// <returns> Returns the data for the specified type.</returns>
        EventData this[Type type] { get; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Retrieves the data for the specified type from the data store.
        /// </summary>
        /// <typeparam name="T">
        /// If the type is a child or grandchild of EventData,
        /// the DataStore will first attempt to retrieve the _most_ derived type given.
        /// </typeparam>
        /// <returns>Returns the data for the specified type denoted with type T.</returns>
        T GetData<T>() where T : EventData;

        /// <summary>
        /// Updates the <see cref="DataStore"/> with <paramref name="eventDataWithDataStoreChangedEventData"/>.
        /// If the data exists in the store, the new value will be set. If the data does not exist,
        /// the data is added to the store.
        /// </summary>
        /// <param name="eventDataWithDataStoreChangedEventData">An instance of <see cref="DataStoreChangedEventData{T}"/>.</param>
        void AddData(EventData eventDataWithDataStoreChangedEventData);

        /// <summary>
        /// Removes the specified type from the store.
        /// </summary>
        /// <param name="typeWithDataStoreChangedEventData">
        /// Implementation expects this type to be an instance of <see cref="DataStoreChangedEventData{T}"/>
        /// </param>
        void RemoveData(Type typeWithDataStoreChangedEventData);
        #endregion
    }
}
