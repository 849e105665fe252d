using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.DDI
{
	/// <summary>
	/// Create the Analog Writer event data.
	/// </summary>
	[DataContract]
	public class ADW_CreateAnalogWriterEventData : QUASANIXEventData
	{
		/// <summary>
		/// Create the Analog Writer event data.
		/// </summary>
		/// <param name="rawFileName">The raw file name.</param>
		public ADW_CreateAnalogWriterEventData( string rawFileName )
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

	/// <summary>
	/// Data holder of the expected run time to be written in the Instrument data block of a QUASANIX raw file.
	/// </summary>
	[DataContract]
	public class BDW_WriteInstExpectedRunTimeEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets whether the data is meant for the other device writer
		/// </summary>
		/// <value><c>true</c> for the other device writer.</value>
		[DataMember]
		public bool IsOtherDeviceWriter { get; set; }

		/// <summary>
		/// Gets or sets expected instrument runtime from the Sequence Row values
		/// </summary>
		/// <value>The run time.</value>
		[DataMember]
		public double RunTime { get; set; }
	}
	
	/// <summary>
	/// Data holder of BDW information to be written in the Instrument data block of a QUASANIX raw file.
	/// </summary>
	[DataContract]
	public class BDW_WriteInstrumentInfoEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets whether the data is meant for the other device writer
		/// </summary>
		/// <value><c>true</c> for the other device writer.</value>
		[DataMember]
		public bool IsOtherDeviceWriter { get; set; }

		/// <summary>
		/// Gets or sets the package containing the Instrument data
		/// </summary>
		/// <value>The instrument id.</value>
		[DataMember]
		public byte[] InstrumentId { get; set; }
	}
	/// <summary>
	/// Data holder of status logs to be written in the Device status blocks of a QUASANIX raw file.
	/// </summary>
	[DataContract]
	public class BDW_WriteStatusLogEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets whether the data is meant for the other device writer
		/// </summary>
		/// <value><c>true</c> for the other device writer.</value>
		[DataMember]
		public bool IsOtherDeviceWriter { get; set; }

		/// <summary>
		/// Gets or sets the retention time.
		/// </summary>
		/// <value>The retention time.</value>
		[DataMember]
		public float RetentionTime { get; set; }

		/// <summary>
		/// Gets or sets the data.
		/// </summary>
		[DataMember]
		public object[] Data { get; set; }
	}

	/// <summary>
	/// Data holder of status log header to be written in the Device status blocks of a QUASANIX raw file.
	/// </summary>
	[DataContract]
	public class BDW_WriteStatusLogHeaderEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets whether the data is meant for the other device writer
		/// </summary>
		/// <value><c>true</c> for the other device writer.</value>
		[DataMember]
		public bool IsOtherDeviceWriter { get; set; }

		/// <summary>
		/// HeaderItems to store on prepare.
		/// </summary>
		[DataMember]
		public byte[] HeaderItems { get; set; }
	}
	/// <summary>
	/// Data holder of Analog information to be written in the Instrument data block of a QUASANIX raw file.
	/// </summary>
	[DataContract]
	public class ADW_WriteInstDataEventData : QUASANIXEventData
	{
		/// <summary>
		/// Gets or sets the channel values.
		/// </summary>
		/// <value>The instrument data.</value>
		[DataMember]
		public double[] InstData { get; set; }

		/// <summary>
		/// Gets or sets the number of channels.
		/// </summary>
		/// <value>The number of channels.</value>
		[DataMember]
		public int NumberOfChannels { get; set; }

		/// <summary>
		/// Gets or sets the start time.
		/// </summary>
		/// <value>The start time.</value>
		[DataMember]
		public double StartTime { get; set; }

		/// <summary>
		/// Gets or sets the tic.
		/// </summary>
		/// <value>The tic.</value>
		[DataMember]
		public double TIC { get; set; }
	}
}
