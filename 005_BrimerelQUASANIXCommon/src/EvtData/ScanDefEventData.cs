using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.SystemData;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Scan events for the data store.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ScanDefEventData : DataStoreEventData
    {
        public ScanDefEventData()
        {
            ScanEvents = new List<ScanEvent>();
        }
        /// <summary>
        /// Keeps the given list reference, which may be null.
        /// </summary>
        public ScanDefEventData(List<ScanEvent> scanEvents)
        {
            ScanEvents = scanEvents;
        }

        [DataMember]
        public List<ScanEvent> ScanEvents { get; set; }

        
        /// <summary>
        /// DataStore shall always consume this event.
        /// </summary>
        public override bool AlwaysUpdateDataStore
        {
            get
            {
                // Forces the data store to take every instance.
                return true;
            }
        }

        /// <summary>
        /// Data store is never updated with the EqualData for this event hence overriding the Base class's definition.
        /// Else this event is not persisted to the Event Archive.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool IsDataEqual(EventData data)
        {
            // Always unequal, so no instance is dropped as a duplicate.
            return false;
        }
    }
}
