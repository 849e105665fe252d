using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Create the Other Writer event data.
	/// </summary>
	[DataContract]
	public class ODW_CreateOtherWriterEventData : QUASANIXEventData
	{
		/// <summary>
		/// Create the Other Writer event data.
		/// </summary>
		/// <param name="rawFileName">The raw file name.</param>
		public ODW_CreateOtherWriterEventData( string rawFileName )
		{
			// The name is stored as given; null or empty is not checked here.
			RawFileName = rawFileName;
		}
		
		/// <summary>
		/// The raw file name.
		/// </summary>
		/// <value>The name of the raw file.</value>
		[DataMember]
		public string RawFileName { get; set; }
	}
}
