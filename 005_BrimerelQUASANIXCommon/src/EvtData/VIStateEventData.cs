/*
 * Event payload for a VI device state, which is set through the constructor. Its equality is the
 * two state values matching.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Common.SystemData;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class VIStateEventData : DataStoreEventData
    {
        [DataMember]
        public EDEVICESTATUS VIState;

        /// <summary>
        /// There is no parameterless constructor, so callers must supply a state.
        /// </summary>
        public VIStateEventData(EDEVICESTATUS state)
        {
            VIState = state;
        }

        public override bool IsDataEqual(EventData data)
        {
            // Other types, and null, go to the base comparison.
            VIStateEventData evtData = data as VIStateEventData;
            if (evtData != null)
            {
                return VIState == evtData.VIState;
            }

            return base.IsDataEqual(data);
        }
    }
}
