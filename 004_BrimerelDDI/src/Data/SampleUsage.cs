/*
 * Context in which a sample is used: standard runs, startup, shutdown or on error.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<SampleUsage>))]
    public enum SampleUsage
    {
        Standard,
        StartUp,
        Shutdown,
        OnError
    }
}
