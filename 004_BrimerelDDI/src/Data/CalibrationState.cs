/*
 * Final outcome of a calibration (success, failure or cancellation), serialized through
 * EnumConverterFactory.
 */
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<CalibrationState>))]
    public enum CalibrationState
    {
        Succeeded,
        Failed,
        Cancelled,
    }
}
