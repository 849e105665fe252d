/*
 * Whether a property is in range, out of range or stabilizing.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<PropertyState>))]
    public enum PropertyState
    {
        InRange,
        OutOfRange,
        Stabilizing
    }
}
