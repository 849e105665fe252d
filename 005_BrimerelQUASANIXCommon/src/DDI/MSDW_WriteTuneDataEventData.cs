using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Data holder of information to be written in the tune data block of a QUASANIX raw file.
	/// </summary>
	[DataContract]
	public class MSDW_WriteTuneDataEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets the tune data.
		/// </summary>
		/// <value>The tune data.</value>
		[DataMember]
		public byte[] Data;
	}
}
