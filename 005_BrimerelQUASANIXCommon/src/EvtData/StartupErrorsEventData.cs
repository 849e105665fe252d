/*
 * Collects a list of SystemErrorEventData into one payload, and overrides both data-store flags to
 * false for every instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class StartupErrorsEventData : QUASANIXEventData
    {
        [DataMember]
        public List<SystemErrorEventData> Errors { get; set; }

        public StartupErrorsEventData()
        {
            // Starts with an empty list so code-built payloads never hold a null list.
            Errors = new List<SystemErrorEventData>();
        }

        /// <summary>
        /// Returns false for every instance, whatever the errors held.
        /// </summary>
        public override bool DataStoreChangeEventRequired
        {
            get
            {
                return false;
            }
        }

        public override bool DataStoreStorageRequired
        {
            get
            {
                return false;
            }
        }

    }
}
