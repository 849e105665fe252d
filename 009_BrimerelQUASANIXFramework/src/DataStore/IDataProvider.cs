using System;

using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.DataStore
{
    /// <summary>
    /// Interface used to request data from the client that owns the data store.
    /// </summary>
    /// <seealso cref="DataStore"/>
    /// <seealso cref="IClientDataStore"/>
    /// <seealso cref="IDataStore"/>
    internal interface IDataProvider : IDisposable
    {
        /// <summary>
        /// Retrieves the specified data if available.
        /// </summary>
        /// <param name="type">Expects this type to be derived from <see cref="EventData"/></param>
        /// <returns>Returns the specified data. Null, if specified data is not provided by data providers.</returns>
        EventData GetData(Type type);
    }
}
