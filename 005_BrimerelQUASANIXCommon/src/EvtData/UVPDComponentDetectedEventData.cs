/*
 * Component-detected event for the component identified by the fixed internal value 6. It is equal
 * to another instance of its own type only when the detected flags match.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class UVPDComponentDetectedEventData : ComponentDetectedEventData
    {
        public UVPDComponentDetectedEventData()
        {
            this.ComponentDetected = false;
        }

        [DataMember]
        public override int ComponentInternalValue
        {
            // The getter has no setter and returns 6 for every instance.
            get
            {
                return 0x06;

            }
        }

        /// <summary>
        /// Only ComponentDetected is compared. Other types, and null, use the base comparison.
        /// </summary>
        public override bool IsDataEqual(EventData data)
        {
            UVPDComponentDetectedEventData evtData = data as UVPDComponentDetectedEventData;
            if (evtData != null)
            {
                if (ComponentDetected != evtData.ComponentDetected)
                {
                    return false;
                }

                return true;
            }

            return base.IsDataEqual(data);
        }
    }
}
