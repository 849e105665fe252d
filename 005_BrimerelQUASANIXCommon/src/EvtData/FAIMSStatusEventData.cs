/*
 * Holds FAIMS attachment and status as a small value record and wraps it in an event payload. The
 * payload's equality test compares both fields, so an unchanged report can be told apart from a
 * real change. Both the record and the payload start as not attached with Normal status.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Common.SystemData;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class FAIMSStatus
    {
        [DataMember]
        public bool IsAttached;
        [DataMember]
        public eFAIMSStatus Status;
        public FAIMSStatus()
        {
            IsAttached = false;
            Status = eFAIMSStatus.Normal;
        }

        /// <summary>
        /// True when either the attachment flag or the status differs. newStatus must not be null,
        /// because it is dereferenced directly.
        /// </summary>
        public bool StatusChanged(FAIMSStatus newStatus)
        {
            return (newStatus.IsAttached != IsAttached || (newStatus.Status != Status) );
        }
    }

    [Serializable]
    [DataContract]
    public class FAIMSStatusEventData : DataStoreEventData
    {
        [DataMember]
        public FAIMSStatus FaimsStatus { get; set; }

        public FAIMSStatusEventData ()
        {
           FaimsStatus = new FAIMSStatus();
        }

        // Compares, if current event data is same as the input one, except the data version
        public override bool IsDataEqual(EventData data)
        {
            // Both payloads' FaimsStatus must be non-null here. Other types, and null, go to the
            // base comparison.
            FAIMSStatusEventData evtData = data as FAIMSStatusEventData;
            if (evtData != null)
            {
                if (FaimsStatus.IsAttached != evtData.FaimsStatus.IsAttached)
                {
                    return false;
                }

                // StatusChanged also tests IsAttached, so after the check above only a Status
                // difference can reach this return.
                if(FaimsStatus.StatusChanged(evtData.FaimsStatus))
                {
                    return false; 
                }
                
                return true;
            }

            return base.IsDataEqual(data);
        }
    }
}
