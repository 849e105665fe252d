using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Notify that the view of the raw file should be refreshed.
	/// </summary>
	[DataContract]
	public class RFW_RefreshViewOfFileEventData : QUASANIXEventData
	{
	}
}
