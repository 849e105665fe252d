using System;

using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.EventService;

namespace Brimerel.QUASANIX.Framework.DataStore
{
    /// <summary>
    /// This interface defines a public read-only data store which stores
    /// event data for each known type.
    /// </summary>
    public interface IDataStore : IEventDispatcher, IDisposable
    {
        #region Public Events
        /// <summary>
        /// Event that is raised when an item in the <see cref="DataStore"/> changes.
        /// This event will only be raised for derived types of <see cref="EventData"/>.
        /// </summary>
        event DataStoreChangedEventHandler DataStoreChanged;
        #endregion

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
        #endregion
    }
}
