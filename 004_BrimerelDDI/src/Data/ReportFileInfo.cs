/*
 * Holds report file details as plain properties, with no serialization attributes.
 */
namespace Brimerel.DDI.Data
{
	public class ReportFileInfo
	{
		public string ReportId { get; set; }

		public string PhysicalPath { get; set; }

		public string ContentType { get; set; }

		public string FileDownloadName { get; set; }
	}
}
