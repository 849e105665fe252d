using System;
using System.Collections.Generic;

using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.Diagnostics
{
    /// <summary>
    /// Read-only view of the store's contents that does not call data providers and does not raise
    /// notifications.
    /// </summary>
    public interface IDataStoreDiag
    {
        /// <summary>
        /// Gets all <see cref="Type" /> currently existing in the data store.
        /// </summary>
        List<Type> Types { get; }

        /// <summary>
        /// Gets the <see cref="EventData"/> stored in the data store for the given type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Returns the EventData for the type.</returns>
        EventData this[Type type] { get; }
    }
}
