using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	/// <summary>
	/// ErrorStateDetails is only filled for samples in the Error state; the substate list starts
	/// empty.
	/// </summary>
	[System.Serializable]
	[DataContract]
	public class SampleStateData
	{
		/// <summary>
		/// Contains all the information about the Error state of a sample
		/// </summary>
		[DataMember]
		public ErrorStateDetails ErrorStateDetails { get; set; }

		/// <summary>
		/// Sample identifier
		/// </summary>
		[DataMember]
		[Required]
		public string SampleId { get; set; }

		/// <summary>
		/// State of the sample
		/// </summary>
		[DataMember]
		[Required]
		public SampleRunState State { get; set; }

		/// <summary>
		/// True if the sample has completed acquisition
		/// </summary>
		[DataMember]
		public bool IsComplete { get; set; }

		/// <summary>
		/// Specifies the end state of a sample when terminated
		/// </summary>
		[DataMember]
		public SampleEndState? EndState { get; set; }

		/// <summary>
		/// Instrument the sample is running on or just requested to run on
		/// </summary>
		[DataMember]
		public InstrumentData Instrument { get; set; }

		/// <summary>
		/// Sample substates associated with the sample
		/// </summary>
		[DataMember]
		[Required]
		public List<SampleSubstateData> SampleSubstates { get; set; } = new List<SampleSubstateData>();
    }
}
