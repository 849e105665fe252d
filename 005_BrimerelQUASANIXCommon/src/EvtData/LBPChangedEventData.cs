/*
 * Announces which LBP board value applies, defaulting to LBPBoards.LBP. Two such payloads are
 * equal exactly when their board values match, and other data types fall back to the base
 * comparison.
 */
using System;
using System.Runtime.Serialization;

using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class LBPChangedEventData : DataStoreEventData
    {
        [DataMember]
        public LBPBoards LBPBoard { get; set; }

        public LBPChangedEventData()
        {
            LBPBoard = LBPBoards.LBP;
        }

        public override bool IsDataEqual(Framework.Common.EventData data)
        {
            var evt = data as LBPChangedEventData;

            if (evt != null)
            {
                return (LBPBoard == evt.LBPBoard);
            }

            return base.IsDataEqual(data);
        }
    }
}
