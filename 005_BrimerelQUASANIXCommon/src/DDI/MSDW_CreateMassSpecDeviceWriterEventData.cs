using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Create the Mass Spec Device Writer event data.
	/// </summary>
	[DataContract]
	public class MSDW_CreateMassSpecDeviceWriterEventData : QUASANIXEventData
	{
		/// <summary>
		/// Create the Mass Spec Device Writer event data.
		/// </summary>
		/// <param name="rawFileName">The raw file name.</param>
		public MSDW_CreateMassSpecDeviceWriterEventData( string rawFileName )
		{
			// The name is stored as given; null or empty is not checked here.
			RawFileName = rawFileName;
		}
		
		/// <summary>
		/// Gets or sets the raw file name.
		/// </summary>
		/// <value>The name of the raw file.</value>
		[DataMember]
		public string RawFileName { get; set; }
	}
}
