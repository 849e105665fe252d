/*
 * Data-contract record carrying a flat set of per-command values, several of which mirror CmdItem
 * properties, plus tooltip text, message box text and report and parameter flags.
 */
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.ResourceAccess;


namespace Brimerel.QUASANIX.Common.Commands
{
	[DataContract]
	public class CmdItemsInfo
	{
		[DataMember]
		public string ID { get; set; }

        [DataMember]
        public string Name { get; set; }
		
		[DataMember]
		public string CalmixType { get; set; }
		
		[DataMember]
		public bool GenerateReport { get; set; }
		
		/// <summary>
		/// Only a flag travels here; the parameter list itself is not part of this contract.
		/// </summary>
		[DataMember]
		public bool HasParameters { get; set; }
		
		[DataMember]
		public string MessageBoxString { get; set; }
		
		[DataMember]
		public string ComponentName { get; set; }
		
		[DataMember]
		public bool BeamReqd { get; set; }

		[DataMember]
		public string Tooltip { get; set; }

		[DataMember]
		public string ExtendedTooltip { get; set; }
	}
}
