/*
 * Event payload describing the start or end of a session, with its type, owner, identifier and
 * start and end times. Unlike the other payloads here, it overrides the data-store flags and the
 * equality check used on EventData.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.SessionAccess
{
    [Serializable]
    [DataContract]
    public class SessionEventData : EventData
    {
        [DataMember] public bool SessionStarted;
        [DataMember] public bool SessionEnded;
        [DataMember] public SessionType SessionType;
        [DataMember] public ClientIdentifier SessionOwner;
        [DataMember] public SessionIdentifier SessionID;
        [DataMember] public DateTime StartDateTime;
        [DataMember] public DateTime EndDateTime;

        /// <summary>
        /// Both overrides return true, so instances ask for data-store storage and for a change
        /// event.
        /// </summary>
        public override bool DataStoreChangeEventRequired => true;

        public override bool DataStoreStorageRequired => true;

        public override bool IsDataEqual(EventData data)
        {
            // Two instances are equal only when all seven fields match, using == for the
            // reference-typed fields; any other EventData is passed to the base comparison.
            return (data is SessionEventData  sessionEvtData) 
                ? (SessionStarted == sessionEvtData.SessionStarted) && (SessionEnded == sessionEvtData.SessionEnded) && (SessionType == sessionEvtData.SessionType) && (SessionOwner == sessionEvtData.SessionOwner) &&
                (SessionID == sessionEvtData.SessionID) && (StartDateTime == sessionEvtData.StartDateTime) && (EndDateTime == sessionEvtData.EndDateTime)
                : base.IsDataEqual(data);
        }
    }
}
