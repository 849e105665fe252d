/*
 * Pairs a MAC address string with an instrument name, both set only through the constructor; the
 * parameterless constructor leaves both null.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class MacAddressEventData : DataStoreEventData
    {
        [DataMember]
        public string MACAddress { get; private set; }

        [DataMember]
        public string InstrumentName { get; private set; }

        public MacAddressEventData() { }

        public MacAddressEventData(string macAddress, string instrumentName)
        {
            MACAddress = macAddress;
            InstrumentName = instrumentName;
        }

        public override bool IsDataEqual(Framework.Common.EventData data)
        {
            var evt = data as MacAddressEventData;

            if (evt != null)
            {
                // String Equals here is ordinal and case-sensitive, so "ab" and "AB" differ; other
                // data types fall back to the base comparison.
                return ((MACAddress.Equals(evt.MACAddress))
                        && (InstrumentName.Equals(evt.InstrumentName)));
            }

            return base.IsDataEqual(data);
        }
    }
}
