using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Data holder of the instrument method to be stored.
	/// </summary>
	[DataContract]
	public class RFW_StoreInstrumentMethodEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets the path to the instrument method backup.
		/// </summary>
		/// <value>The instrument method path.</value>
		[DataMember]
		public string InstrumentMethodPath { get; set; }
		
		/// <summary>
		/// Gets or sets the storage names.
		/// </summary>
		/// <value>The storage names.</value>
		[DataMember]
		public string[] StorageNames { get; set; }

		/// <summary>
		/// Gets or sets the descriptions.
		/// </summary>
		/// <value>The descriptions.</value>
		[DataMember]
		public string[] Descriptions { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the method file should be deleted after being stored in the raw file.
		/// </summary>
		/// <value><c>true</c> if the file should be deleted after being read; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool ShouldBeDeleted { get; set; }
	}
}
