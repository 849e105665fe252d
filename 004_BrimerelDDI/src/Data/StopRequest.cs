using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// How far work continues before a requested stop takes effect.
    /// </summary>
    [JsonConverter(typeof(EnumConverterFactory<StopRequest>))]
    public enum StopRequest
    {
	/// <summary>
	/// Stop the current sample immediately.
	/// </summary>
        Immediately,

	/// <summary>
	/// Complete the current sample before stopping.
	/// </summary>
        StopAfterCurrentSample,

	/// <summary>
	/// Complete the current sample and the entire sequence to which it belongs before stopping.
	/// </summary>
        StopAfterCurrentSequence
    }
}
