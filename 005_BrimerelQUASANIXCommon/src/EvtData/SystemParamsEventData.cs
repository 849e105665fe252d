namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Collections.Generic;

    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The system parameter event data.</summary>
    [Serializable]
    [DataContract]
    public class SystemParamsEventData : DataStoreEventData
    {
        /// <summary>Initializes a new instance of the <see cref="SystemParamsEventData"/> class.</summary>
        public SystemParamsEventData()
        {
            this.Parameters = new Dictionary<string, double>();
        }

        /// <summary>Initializes a new instance of the <see cref="SystemParamsEventData"/> class.</summary>
        /// <param name="ed">The SystemParamsEventData object.</param>
        public SystemParamsEventData(SystemParamsEventData ed)
        {
            // Copies the entries, so later changes to the source dictionary are not seen here.
            // With a null source the dictionary stays empty.
            this.Parameters = new Dictionary<string, double>();
            if (ed != null)
            {
                foreach (KeyValuePair<string, double> item in ed.Parameters)
                {
                    // Indexer assignment rather than Add, so a repeated key overwrites instead of
                    // throwing.
                    this.Parameters[item.Key] = item.Value;
                }
            }
        }

        // Override always
        /// <summary>Gets a value indicating whether always update data store.</summary>
        public override bool AlwaysUpdateDataStore => true;

        /// <summary>Gets or sets the system parameter values.</summary>
        [DataMember]
        public Dictionary<string, double> Parameters { get; set; }

        // ReSharper disable once InconsistentNaming
        /// <summary>The is data equal.</summary>
        /// <param name="data">The data.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool IsDataEqual(EventData data)
        {
            // We want DataStore updated so return false
            return false;
        }
    }
}
