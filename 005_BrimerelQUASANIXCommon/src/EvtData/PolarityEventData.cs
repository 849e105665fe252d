/*
 * Event payload carrying the polarity, whose equality is the two polarity values matching, so a
 * repeated report of the same polarity can be recognised.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class PolarityEventData : DataStoreEventData
    {
        [DataMember]
        public Config.ePolarity Polarity { get; set; }

        public override bool IsDataEqual(EventData data)
        {
            PolarityEventData evtData = data as PolarityEventData;
            if (evtData != null)
            {
                return Polarity == evtData.Polarity;
            }

            return base.IsDataEqual(data);
        }
    }

}
