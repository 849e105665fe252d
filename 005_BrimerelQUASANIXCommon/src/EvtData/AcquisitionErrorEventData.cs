/*
 * Serializable event payload pairing an error text with a float retention time; the error is fixed
 * at construction because its setter is private.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class AcquisitionErrorEventData : QUASANIXEventData
    {
        [DataMember]
        public float RetentionTime { get; set; }

        [DataMember]
        public string Error { get; private set; }

        public AcquisitionErrorEventData(float rt, string error)
        {
            RetentionTime = rt;
            Error = error;
        }
    }
}
