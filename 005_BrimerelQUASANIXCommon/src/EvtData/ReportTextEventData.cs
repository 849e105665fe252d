/*
 * Wraps one text message as a serializable event payload; the parameterless constructor chains to
 * the string constructor with an empty string.
 */
namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Framework.Common;

    [Serializable]
    [DataContract]
    public class ReportTextEventData : QUASANIXEventData
    {
        public ReportTextEventData()
            : this(string.Empty)
        {
        }

        public ReportTextEventData(string msg)
        {
            // Stored as given, so passing null leaves Message null.
            this.Message = msg;
        }

        [DataMember]
        public string Message { get; set; }
    }
}
