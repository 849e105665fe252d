/*
 * Event payload with one flag saying whether a component was detected, plus an equality check so a
 * repeated identical report can be recognised.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class CalvinComponentDetectedEventData : DataStoreEventData
    {
        [DataMember]
        public bool ComponentDetected { get; set; }
        
        public CalvinComponentDetectedEventData()
        {
            ComponentDetected = false;
        }

        /// <summary>
        /// Two instances of this type are equal exactly when their flags match. Any other argument
        /// type, and null, goes to the base comparison.
        /// </summary>
        public override bool IsDataEqual(EventData data)
        {
            CalvinComponentDetectedEventData evtData = data as CalvinComponentDetectedEventData;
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
