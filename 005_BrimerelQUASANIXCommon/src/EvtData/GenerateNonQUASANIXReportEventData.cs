namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;

    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Common.QUASANIXReports;
    using Brimerel.QUASANIX.Framework.Common;

    /// <summary>The generate non QUASANIX report event data.</summary>
    [Serializable]
    [DataContract]
    public class GenerateNonQUASANIXReportEventData : QUASANIXEventData
    {
        /// <summary>Gets or sets the report file name.</summary>
        [DataMember]
        public string ReportFileName { get; set; }

        /// <summary>Gets or sets the report type.</summary>
        [DataMember]
        public string ReportType { get; set; }
    }

    /// <summary>The generate non QUASANIX report completed event data.</summary>
    [Serializable]
    [DataContract]
    public class GenerateNonQUASANIXReportCompletedEventData : QUASANIXEventData
    {
        /// <summary>Gets or sets the report file name.</summary>
        [DataMember]
        public string ReportFileName { get; set; }

        /// <summary>Gets or sets the report type.</summary>
        [DataMember]
        public string ReportType { get; set; }

        /// <summary>Gets or sets the error message.</summary>
        [DataMember]
        public string ErrorMessage { get; set; }

        /// <summary>Gets or sets the session type.</summary>
        [DataMember]
        public SessionType SessionType { get; set; }
    }
}
