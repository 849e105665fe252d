/*
 * Holds sample states; the list starts empty rather than null, so callers can add to it straight
 * away.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
	public class ListOfSampleStates
	{
		/// <summary>
		/// Sample States
		/// </summary>
		[DataMember]
		[Required]
		public List<SampleStateData> StateList { get; set; } = new List<SampleStateData>();
	}
}
