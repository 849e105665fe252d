/*
 * Pairs a required instrument ID with its devices, each of which gives a discovery Uri through
 * DeviceUriInfo.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
	public class InstrumentInfo
	{
		[Required]
		[DataMember]
		public string InstrumentId { get; set; }

		[Required]
		[DataMember]
		public List<DeviceUriInfo> Devices { get; set; }
	}
}
