using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.DataStore
{
    /// <summary>
    /// Interface that all instances of <see cref="DataStoreChangedEventData{T}"/> must implement.
    /// </summary>
    /// <remarks>
    /// Only the old and new data elements of <see cref="DataStoreChangedEventData{T}"/> are exposed here.
    /// </remarks>
    /// <seealso cref="DataStore"/>
    /// <seealso cref="DataStoreChangedEventHandler"/>
    public interface IDataStoreChangedEventData
	{
        #region Public Properties
        /// <summary>
        /// Gets the old event data received for the specified event discriptor.
        /// </summary>
        EventData OldEventData { get; }

        /// <summary>
        /// Gets the new data received for the specified event discriptor.
        /// </summary>
        EventData NewEventData { get; }
        #endregion
    }
}
