/*
 * Severity level of an event, from information to error, serialized through EnumConverterFactory.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<EventSeverity>))]
    public enum EventSeverity
    {
        Information,
        Warning,
        Error
    }
}
