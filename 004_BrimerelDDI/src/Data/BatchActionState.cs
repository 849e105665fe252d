/*
 * Marks the start or the completion of a batch, serialized through EnumConverterFactory.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<BatchActionState>))]
    public enum BatchActionState
    {
        BatchStarted,
        BatchCompleted
    }
}
