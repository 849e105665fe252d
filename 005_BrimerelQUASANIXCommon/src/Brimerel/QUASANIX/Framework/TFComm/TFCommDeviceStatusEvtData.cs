using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Common.TFComm;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.TFComm
{
    /// <summary>
    /// Connection status of a device reached through TFComm, kept in the data store.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TFCommDeviceStatusEvtData : DataStoreEventData
    {
        [DataMember]
        public ConnectionStatus CommunicationStatus { get; set; } = ConnectionStatus.NotConnected;

        /// <summary>
        /// Equal when the other object is of this type and has the same communication status.
        /// </summary>
        public override bool IsDataEqual(EventData data)
        {
            return base.IsDataEqual(data) && ((TFCommDeviceStatusEvtData)data).CommunicationStatus == CommunicationStatus;
        }
    }
}
