using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	/// <summary>
	/// Either list may be null.
	/// </summary>
	[System.Serializable]
	[DataContract]
	public class PropertyValues
	{
		/// <summary>
		/// Current values of all Composite Properties 
		/// </summary>
		[DataMember]
		public List<CompositeValue> CompositeValues { get; set; }

		/// <summary>
		/// Current values of all Simple Properties 
		/// </summary>
		[DataMember]
		public List<SimpleValue> SimpleValues { get; set; }
	}
}
