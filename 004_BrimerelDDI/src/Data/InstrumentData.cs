/*
 * Identifies an instrument by its required ID; SampleStateData uses it to name the instrument a
 * sample runs on.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Brimerel.DDI.Data
{
	[System.Serializable]
	[DataContract]
    public class InstrumentData
	{
		/// <summary>
		/// Instrument identifier
		/// </summary>
        [Required]
        [DataMember]
		public string InstrumentId { get; set; }
	}
}
