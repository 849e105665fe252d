/*
 * Identifies a report by two required strings, its ID and its type.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
    public class ReportData
	{
        [Required]
        [DataMember]
        public string ReportId { get; set; }

        [Required]
        [DataMember]
        public string ReportType { get; set; }
    }
}
