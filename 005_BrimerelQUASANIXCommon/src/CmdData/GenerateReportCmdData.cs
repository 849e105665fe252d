using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.QUASANIXReports;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Asks for a report to be generated for the given client and session type, written to the file
    /// named here.
    /// </summary>
    [Serializable]
    [DataContract]
    public partial class GenerateReportCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the report client.
        /// </summary>
        /// <value>
        /// The report client.
        /// </value>
        [DataMember]
        public ReportGenClient ReportClient { get; set; }

        /// <summary>
        /// Gets or sets the type of the session.
        /// </summary>
        /// <value>
        /// The type of the session.
        /// </value>
        [DataMember]
        public SessionType SessionType { get; set; }

        /// <summary>
        /// Gets or sets the name of the report file.
        /// </summary>
        /// <value>
        /// The name of the report file.
        /// </value>
        [DataMember]
        public string ReportFileName { get; set; }
    }
}
