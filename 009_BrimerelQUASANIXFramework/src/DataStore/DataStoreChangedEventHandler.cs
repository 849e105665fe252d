using System;

using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.DataStore
{
    /// <summary>
    /// Defines the signature of a delegate that can be registered to receive
    /// notification when items in the <see cref="DataStore"/> change.
    /// </summary>
    /// <param name="dataStore">Returns the instance of transient datastore.</param>
    /// <param name="type">Returns the type of the event that got stored in this data store transiently.</param>
    /// <param name="oldData">Returns the old event data.</param>
    /// <param name="newData">Returns the new event data.</param>    
    /// <seealso cref="DataStore"/>
    /// <seealso cref="DataStore.DataStoreChanged"/>
    /// <seealso cref="IDataStore"/>
    public delegate void DataStoreChangedEventHandler(IDataStore dataStore, Type type, EventData oldData, EventData newData);
}
