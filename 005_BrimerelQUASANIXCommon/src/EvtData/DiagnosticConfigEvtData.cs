/*
 * Carries a tuning or diagnostic configuration as an event payload; the parameterless constructor
 * supplies a new TuneDiagConfig.
 */
namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Common.TuneDiagConfigData;
    using Brimerel.QUASANIX.Framework.Common;

    [Serializable]
    [DataContract]
    public class DiagnosticConfigEvtData : QUASANIXEventData
    {
        [DataMember]
        public TuneDiagConfig DiagConfig { get; set; }
        public DiagnosticConfigEvtData()
        {
            // DataContract deserialization skips constructors, so a received instance takes
            // DiagConfig only from the payload.
            DiagConfig = new TuneDiagConfig();
        }
    }
}
