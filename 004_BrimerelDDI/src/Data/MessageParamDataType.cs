/*
 * Value types a MessageParam can hold; MessageParamConverter dispatches on these to pick the
 * concrete generic.
 */
using Brimerel.DDI.Data.JsonConverters;
using System.Text.Json.Serialization;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(EnumConverterFactory<MessageParamDataType>))]
    public enum MessageParamDataType
    {
        Boolean,
        Double,
        Integer,
        String,
        DateTimeOffset
    }
}
