/*
 * Snapshot of the acquisition service's connection state, connection error text, autosampler
 * presence, two device statuses and a queued-sequence flag, sent as data-store event data.
 * IsDataEqual compares all six members field by field against another snapshot of the same type.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class AcquisitionServiceStatusEventData : DataStoreEventData
    {
        [DataMember]
        public bool IsConnected { get; set; }

        [DataMember]
        public string ConnectionError { get; set; }

        [DataMember]
        public bool HasAutoSampler { get; set; }

        [DataMember]
        public EDEVICESTATUS VIStatusAutoSampler { get; set; }

        [DataMember]
        public EDEVICESTATUS VIStatusMS { get; set; }

        [DataMember]
        public bool IsSequenceInQueue { get; set; }

        public override bool IsDataEqual(Framework.Common.EventData data)
        {
            // The as-cast yields null for null input or any other event data type, and those cases
            // go to the base comparison instead.
            var newData = data as AcquisitionServiceStatusEventData;

            if (newData != null)
            {
                // String == compares by value, so two null connection errors also count as equal.
                return (IsConnected == newData.IsConnected)
                        && (ConnectionError == newData.ConnectionError)
                        && (HasAutoSampler == newData.HasAutoSampler)
                        && (VIStatusAutoSampler == newData.VIStatusAutoSampler)
                        && (VIStatusMS == newData.VIStatusMS)
                        && (IsSequenceInQueue == newData.IsSequenceInQueue);

            }

            return base.IsDataEqual(data);
        }
    }
}
