namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Common.Config;
    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The data type event data.</summary>
    [Serializable]
    [DataContract]
    public class DataTypeEventData : DataStoreEventData
    {
        /// <summary>Gets or sets the data type.</summary>
        [DataMember]
        public eDataMode DataType { get; set; }

        // ReSharper disable once InconsistentNaming
        /// <summary>The is data equal.</summary>
        /// <param name="data">The data.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool IsDataEqual(EventData data)
        {
            // A different event type is handed to the base comparison.
            DataTypeEventData dtev = data as DataTypeEventData;
            if (dtev != null)
            {
                // Only the mode is compared, so an unchanged mode counts as equal.
                return this.DataType == dtev.DataType;
            }

            return base.IsDataEqual(data);
        }
    }
}
