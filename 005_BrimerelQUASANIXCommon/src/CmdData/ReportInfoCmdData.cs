/*
 * Command payload describing a report request: which client asks, the template and title, whether
 * external settings apply, and which sections to show.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.QUASANIXReports;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public class ReportInfoCmdData : QUASANIXCommandData
    {
        [DataMember]
        public ReportGenClient ReportClient { get; set; }

        public ReportInfoCmdData()
        {
            // When built through this constructor, the client defaults to DBBackup. The strings
            // and show flags stay null, and UseExternalSettings stays false.
            ReportClient = ReportGenClient.DBBackup;
        }

        [DataMember] public String ReportTemplate { get; set; }
        [DataMember] public String ReportTitle { get; set; }
        [DataMember] public bool UseExternalSettings { get; set; }
        /// <summary>
        /// The show flags are nullable, so null is a third state separate from true and false. Each
        /// flag holds null unless it is set.
        /// </summary>
        [DataMember] public Boolean? ShowConsoleInReport { get; set; }
        [DataMember] public Boolean? ShowGraphInReport { get; set; }
        [DataMember] public Boolean? ShowSpectrumInReport { get; set; }
        [DataMember] public Boolean? ShowSystemConfigInReport { get; set; }
        [DataMember] public Boolean? ShowEmbeddedSysConfigInReport { get; set; }
    }   // ReportInfoCmdData
}   // Brimerel.QUASANIX.Common.CmdData
