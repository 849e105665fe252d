/*
 * Whether a party consumes or provides synchronization, serialized through EnumConverterFactory.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<SynchronizationRole>))]
    public enum SynchronizationRole
    {
        Consumer,
        Provider
    }
}
