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
    public class CMAcquisitionStatusEvtData : DataStoreEventData
    {
        /// <summary>
        /// The CM Acquisition Controller Status.
        /// </summary>
        [DataMember]
        public CMAcquisitionControllerStatus Status { get; set; }

        #region Implementation of abstract methods

        /// <summary>
        /// Determines whether the specified data is data equal.
        /// </summary>
        /// <param name="data">The data to compare.</param>
        /// <returns>
        /// <c>true</c> if the specified data is data equal; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsDataEqual(EventData data)
        {
            // Any other type, including null, fails the cast and gives a false result.
            CMAcquisitionStatusEvtData status = data as CMAcquisitionStatusEvtData;

            // Only Status is compared; the base class data plays no part in the result.
            return status != null && status.Status == Status;
        }
        #endregion
    }
}
