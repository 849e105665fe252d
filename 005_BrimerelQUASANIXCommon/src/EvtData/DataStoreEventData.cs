namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Common;

    /// <summary>The data store event data.</summary>
    [Serializable]
    [DataContract]
    public abstract class DataStoreEventData : QUASANIXEventData
    {
        // If no changes take place, controls will not refresh.
        // This is needed for items updated due to a status change, such as in HALT
        /// <summary>Gets a value indicating whether data store change event required.</summary>
        public override bool DataStoreChangeEventRequired => true;

        /// <summary>Gets a value indicating whether data store storage required.</summary>
        public override bool DataStoreStorageRequired => true;
    }
}
