/*
 * Operating status of a device, from idle and busy to error or disconnected, serialized through
 * EnumConverterFactory.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<DeviceStatus>))]
    public enum DeviceStatus
    {
        Idle,
        Initializing,
        Busy,
        Error,
        Disconnected,
        Off
    }
}
