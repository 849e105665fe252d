using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json;

namespace Brimerel.DDI.Data
{
	/// <summary>
	/// A request identified by RequestId; Data is null when the request carries no payload.
	/// </summary>
	[System.Serializable]
	[DataContract]
    public class RequestData
	{
		[Required]
		[DataMember]
        public string RequestId { get; set; }

		// Use JsonElement so it is serialized as a JSON object (and not a string (the default)).
		[DataMember]
        public JsonElement? Data { get; set; }
	}
}
