/*
 * How a sample finished: complete, stopped or with an error.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<SampleEndState>))]
    public enum SampleEndState
    {
        Complete,
        Stopped,
        Error
    }
}
