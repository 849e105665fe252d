using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Devices;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Event Data class to notify one or more status parameters.
    /// </summary>
    [Serializable]
    [DataContract]
    public class InstStatusEventData : DataStoreEventData
    {
        public InstStatusEventData()
            : base()
        {
            StatusValues = new List<StatusValue>();
        }

        /// <summary>
        /// Stores the caller's list itself; a null list makes the indexer throw.
        /// </summary>
        public InstStatusEventData(List<StatusValue> statusValues)
            : base()
        {
            StatusValues = statusValues;
        }

        public InstStatusEventData(StatusValue statusValue)
            : base()
        {
            StatusValues = new List<StatusValue>();
            StatusValues.Add(statusValue);
        }

        /// <summary>
        /// Always true so each status reading is written to the data store even if it matches the
        /// stored one.
        /// </summary>
        public override bool AlwaysUpdateDataStore
        {
            get
            {
                return true;
            }
        }

        public override bool IsDataEqual(EventData data)
        {
            // Always returns false to ensure a data change event is fired
            return false;
        }

        [DataMember]
        public List<StatusValue> StatusValues { get; set; }

        /// <summary>
        /// Indexer for one or more status parameter.
        /// </summary>
        /// <param name="index">index of the status parameter</param>
        /// <returns>Status value list</returns>
        public StatusValue this[int index]
        {
            get
            {
                if (index < StatusValues.Count)
                {
                    return StatusValues[index];
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
