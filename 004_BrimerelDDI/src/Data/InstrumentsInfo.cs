/*
 * Wraps an optional list of InstrumentInfo entries, which may be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
	public class InstrumentsInfo
	{
		[DataMember]
		public List<InstrumentInfo> Instruments { get; set; }
	}
}
