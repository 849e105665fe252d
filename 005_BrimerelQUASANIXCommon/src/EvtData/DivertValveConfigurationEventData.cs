using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Framework.Common;
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Class to be used by Event Data
    /// </summary>
    [Serializable, DataContract]
    public class DivertValveConfigurationEventData : DataStoreEventData
    {
        /// <summary>
        /// A plain count; nothing here stops it from being negative.
        /// </summary>
        [DataMember]
        public int DivertValveCount { get; set; }

        #region Implementation of DataStoreEventData

        /// <summary>
        /// Determines whether the specified data is data equal.
        /// </summary>
        /// <param name="data">The data to compare.</param>
        /// <returns>
        /// <c>true</c> if the specified data is data equal; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsDataEqual(EventData data)
        {
            // Only DivertValveCount is compared when both objects are of this type.
            if (data is DivertValveConfigurationEventData dataType)
            {
                return DivertValveCount == dataType.DivertValveCount;
            }

            // Other types fall back to the base class comparison.
            return base.IsDataEqual(data);
        }
        #endregion
    }
}
