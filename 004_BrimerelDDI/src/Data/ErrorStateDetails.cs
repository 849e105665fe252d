using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	/// <summary>
	/// Keeps the state before the error so that state can be restored after the error.
	/// </summary>
	[System.Serializable]
	[DataContract]
	public class ErrorStateDetails
	{
		/// <summary>
		/// Message associated with the Error state
		/// </summary>
		[DataMember]
		public List<MessageData> ErrorMessages { get; set; }

		/// <summary>
		/// The state that the sample was in before going into Error state
		/// </summary>
		[DataMember]
		public SampleRunState PreviousSampleRunState { get; set; }
	}
}
