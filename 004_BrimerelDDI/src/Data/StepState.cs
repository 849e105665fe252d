/*
 * Lifecycle of a step: started, then succeeded, failed or cancelled.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<StepState>))]
    public enum StepState
    {
        Started,
        Succeeded,
        Failed,
        Cancelled
    }
}
