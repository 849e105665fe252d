using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.QUASANIXReports;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Sent once report generation ends. ErrorMessage is set when generation failed, and the other
    /// members say which report it was.
    /// </summary>
    [Serializable]
    [DataContract]
    public partial class GenerateReportCompletedCmdData : QUASANIXCommandData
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
        /// Gets or sets the session id.
        /// </summary>
        /// <value>
        /// The session id.
        /// </value>
        [DataMember]
        public Guid SessionId { get; set; }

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

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
