namespace Brimerel.QUASANIX.Common.EvtData
{
    using System;
    using System.Runtime.Serialization;

    using Brimerel.QUASANIX.Common.QUASANIXReports;

    /// <summary>The report info event data.</summary>
    [Serializable]
    [DataContract]
    public class ReportInfoEventData : QUASANIXEventData
    {
        /// <summary>Initializes a new instance of the <see cref="ReportInfoEventData"/> class.</summary>
        public ReportInfoEventData()
        {
                // DBBackup is the default client. The sender overrides it when another client
                // applies.
                ReportClient = ReportGenClient.DBBackup;
        }

        /// <summary>Gets or sets the report client.</summary>
        [DataMember]
        public ReportGenClient ReportClient { get; set; }
        
        /// <summary>Gets or sets the report template.</summary>
        [DataMember]
        public string ReportTemplate { get; set; }

        /// <summary>Gets or sets the report title.</summary>
        [DataMember]
        public string ReportTitle { get; set; }

        /// <summary>Gets or sets a value indicating whether to use external settings instead of default.</summary>
        [DataMember]
        public bool UseExternalSettings { get; set; }

        /// <summary>
        /// The show flags below default to false, so each section is left out unless it is
        /// requested.
        /// </summary>
        [DataMember]
        public bool ShowConsoleInReport { get; set; }

        [DataMember]
        public bool ShowGraphInReport { get; set; }

        [DataMember]
        public bool ShowSpectrumInReport { get; set; }

        [DataMember]
        public bool ShowSystemConfigInReport { get; set; }

        [DataMember]
        public bool ShowEmbeddedSysConfigInReport { get; set; }
    }
}
