using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
	/// <summary>
	/// An empty Locale is allowed and marks the invariant translation.
	/// </summary>
	[System.Serializable]
	[DataContract]
	public class MessageTranslation
	{
		/// <summary>
		/// The locale for this translation ie en-us. Use an empty string for invariants
		/// </summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
		public string Locale { get; set; }

		/// <summary>
		/// The localized translation
		/// </summary>
		[DataMember]
		[Required]
		public string Message { get; set; }
	}
}
