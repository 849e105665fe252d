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
    public class DataTypeSetValueEventData : DataStoreEventData
    {
        /// <summary>
        /// The internal DataMode value.
        /// </summary>
        [DataMember]
        public eDataMode DataMode { get; set; }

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
            // Only DataMode is compared when both objects are of this type.
            if (data is DataTypeSetValueEventData dataType)
            {
                return DataMode == dataType.DataMode;
            }

            // Other types fall back to the base class comparison and do not simply return false.
            return base.IsDataEqual(data);
        }
        #endregion
    }
}
