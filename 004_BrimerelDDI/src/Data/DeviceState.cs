/*
 * Power state of a device (on, off or standby), serialized through EnumConverterFactory.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<DeviceState>))]
    public enum DeviceState
    {
        On,
        Off,
        Standby
    }
}
