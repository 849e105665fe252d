/*
 * Copies a list of trailer extra headers and precomputes the total buffer size they need by
 * summing each header's field size. The event always forces a data store update and never reports
 * equal data.
 */
namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Common.Config;

    [Serializable]
    [DataContract]
    public class TrailerExtraHeadersEventData : DataStoreEventData
    {
        [DataMember]
        public List<TrailerExtraHeader> TrailerExtraHeaders { get; private set; }

        [DataMember]
        public int TrailerBufferSize { get; private set; }

        public TrailerExtraHeadersEventData(List<TrailerExtraHeader> headers)
        {
            // A new list decouples the event from later changes to the caller's list; a null
            // argument makes AddRange throw.
            this.TrailerExtraHeaders = new List<TrailerExtraHeader>();
            this.TrailerExtraHeaders.AddRange(headers);

            int buffersize = 0;

            foreach (TrailerExtraHeader item in TrailerExtraHeaders)
            {
                // For example, headers with field sizes 4 and 8 give a size of 12.
                buffersize += TrailerExtraDef.FieldSize(item.DataType, item.Precision);
            }

            this.TrailerBufferSize = buffersize;
        }

        public override bool AlwaysUpdateDataStore
        {
            get
            {
                return true;
            }
        }

        public override bool IsDataEqual(Framework.Common.EventData data)
        {
            return false;
        }
    }
}
