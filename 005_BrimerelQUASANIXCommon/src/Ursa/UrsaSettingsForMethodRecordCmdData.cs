/*
 * Command payload naming a plate and a strip; PlateType is nullable, so an unset type stays
 * distinct from every real type.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.CmdData;

namespace Brimerel.QUASANIX.Common.Ursa
{
	[Serializable]
	[DataContract]
	public partial class UrsaSettingsForMethodRecordCmdData : QUASANIXCommandData
	{
        [DataMember]
		public PlateId PlateId { get; set; }
        [DataMember]
		public StripId StripId { get; set; }
        [DataMember]
		public UrsaPlateType? PlateType { get; set; }
	}
}
