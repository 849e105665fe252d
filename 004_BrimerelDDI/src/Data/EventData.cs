using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json;

namespace Brimerel.DDI.Data
{
	/// <summary>
	/// An event identified by EventId; Data is null when the event carries no payload.
	/// </summary>
	[System.Serializable]
	[DataContract]
	public class EventData
	{
		[Required]
		[DataMember]
		public string EventId { get; set; }

		// Use JsonElement so it is serialized as a JSON object (and not a string (the default)).
		[DataMember]
		public JsonElement? Data { get; set; }
	}
}
