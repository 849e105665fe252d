using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Class to send to clients when instrument label has been updated
    /// </summary>
    [Serializable, DataContract]
    public class OnInstrumentLabelCompletedEventData : QUASANIXEventData
    {
        #region Properties

        /// <summary>
        /// Gets or sets the instrument label.
        /// </summary>
        [DataMember]
        public eInstrumentLabel InstrumentLabel { get; set; }

        #endregion
    }
}
