namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Common.QUASANIXReports;
    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The generate report event data.</summary>
    [Serializable]
    [DataContract]
    public class GenerateReportEventData : QUASANIXEventData
    {
        /// <summary>Gets or sets the report client.</summary>
        [DataMember]
        public ReportGenClient ReportClient { get; set; }

        /// <summary>Gets or sets the session type.</summary>
        [DataMember]
        public SessionType SessionType { get; set; }

        /// <summary>Gets or sets the report file name.</summary>
        [DataMember]
        public string ReportFileName { get; set; }

        /// <summary>Gets or sets the report type.</summary>
        [DataMember]
        public string ReportType { get; set; }
    }
}
