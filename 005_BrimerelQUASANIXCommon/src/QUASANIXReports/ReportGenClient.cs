using System.ComponentModel;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.QUASANIXReports
{
	/// <summary>
	/// The Report Clients		
	/// </summary>
	public enum ReportGenClient
	{
		/// <summary>
		/// Tune Client Report
		/// </summary>
		[EnumMember, Description("Tune")]
		Tune,

		/// <summary>
		/// XTP Panel Report
		/// </summary>
		[EnumMember, Description("XTP")]
		XTP,
		/// <summary>
		/// DDI Client Report
		/// </summary>
		[EnumMember, Description("DDI")]
		DDI,
		/// <summary>
		/// QUASANIX Server Report
		/// </summary>
		[EnumMember, Description("Server")]
		Server,
		/// <summary>
		/// DB Backup Report
		/// </summary>
		[EnumMember, Description("DBBackup")]
		DBBackup,
	}
}
