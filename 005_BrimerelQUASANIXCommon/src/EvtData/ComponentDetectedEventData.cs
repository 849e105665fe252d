using Brimerel.QUASANIX.Framework.Common;
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// An event used to populate internal data for optional components to verify which
    /// components are detected for this device.
    /// </summary>
    [Serializable, DataContract]
    public abstract class ComponentDetectedEventData : DataStoreEventData
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="ComponentInternalValue"/> is detected.
        /// </summary>
        [DataMember]
        public bool ComponentDetected { get; set; }

        /// <summary>
        /// Gets the internal value defining which component is being detected.
        /// </summary>
        public abstract int ComponentInternalValue { get; }

        #endregion
    }
}
