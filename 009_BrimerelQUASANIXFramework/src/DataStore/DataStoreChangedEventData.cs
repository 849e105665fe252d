using System;
using System.Runtime.Serialization;

using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.DataStore
{
    /// <summary>
    /// An <see cref="EventData"/> implementation raised when an item in the
    /// <see cref="DataStore"/> changes. This event will only be raised for
    /// derived types of <see cref="EventData"/>.
    /// </summary>
    /// <typeparam name="T">Data Store Event Data.</typeparam>
    /// <seealso cref="DataStore.DataStoreChanged"/>
    [Serializable]
    [DataContract]
    public sealed class DataStoreChangedEventData<T> : EventData, IDataStoreChangedEventData where T : EventData
    {
        /// <summary>
        /// Reserved for WCF to reconstruct an instance of this type.
        /// </summary>
        public DataStoreChangedEventData() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataStoreChangedEventData{T}"/> class.
        /// </summary>
        /// <param name="newEd">If new data update is null, the newEd is only available.</param>
        /// <param name="oldEd">If new data is null, the oldEd is only available.</param>
        internal DataStoreChangedEventData(T newEd, T oldEd)
        {
            // Either value may be null: old is null for the first value of a type, and new null
            // marks a removal for ClientDataStore.
            NewEventData = newEd;
            OldEventData = oldEd;
        }

        /// <summary>
        /// Gets the new data received for the specified event discriptor.
        /// </summary>
        /// <value>
        /// The new data of type T.
        /// </value>
        /// <remarks>
        /// This parameter holds the updated data event received for the specified event discriptor and stored in the data sotre.
        /// </remarks>
        [DataMember]
        public T NewEventData { get; internal set; }

        /// <summary>
        /// Gets the old event data received for the specified event discriptor.
        /// </summary>
        /// <value>
        /// The old event data of type T.
        /// </value>
        /// <remarks>
        /// This event data holds the previous data stored in the DataStore for an existing event descriptor.
        /// If NewERD parameter is null, the data previously stored in the data store is removed and null.
        /// </remarks>
        [DataMember]
        public T OldEventData { get; internal set; }

       /// <summary>
       /// Gets a value indicating whether data store storage required or not.
       /// </summary>
        /// <value>
        /// Returns always 'False',avoids the derretice class of datastore changed data to be stored in datastore.
        /// </value>
        public override bool DataStoreStorageRequired
        {
            get
            {
                // Fixed to false so change events are never stored in DataStore and can never
                // report a change about a change.
                return false;
            }
        }

      /// <summary>
      /// Gets a value indicating whether [data store change event required].
      /// </summary>
        /// <value>
        /// Avoids the publish of data store changed event for data store change event, hence avoids the loop hole.
        /// </value>
        public override bool DataStoreChangeEventRequired
        {
            get
            {
                // Fixed to false so a change event cannot produce another change event.
                return false;
            }
        }

       /// <summary>
      /// Gets a value indicating whether [always update data store].
      /// </summary>
        /// <value>
        ///   <c>true</c> if [always update data store]; otherwise, <c>false</c>.
        /// </value>
        public override bool AlwaysUpdateDataStore
        {
            get
            {
                return false;
            }
        }

       /// <summary>
      /// Gets the source. 
      /// </summary>
        /// <value>
        /// Specifies the source of the Data.
        /// </value>
        public override string Source
        {
            get
            {
                return "DataStore";
            }
        }

        /// <summary>
        /// Gets the new data received for the specified event discriptor.
        /// </summary>
        [IgnoreDataMember]
        EventData IDataStoreChangedEventData.NewEventData
        {
            get
            {
                return NewEventData;
            }
        }

        /// <summary>
        /// Gets the old event data received for the specified event discriptor.
        /// </summary>
        [IgnoreDataMember]
        EventData IDataStoreChangedEventData.OldEventData
        {
            get
            {
                return OldEventData;
            }
        }
    }
}
