using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Data holder of save info eventData
	/// </summary>
	[DataContract]
	public class RFW_SaveRawFileEventData : QUASANIXEventData
	{
		/// <summary>
		/// true if the raw file had to be closed earlier in the run
		/// </summary>
		[DataMember]
		public bool PartialSave { get; set; }
	}
}
