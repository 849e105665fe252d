/*
 * Converts the polymorphic MessageParam to and from JSON by dispatching on its
 * MessageParamDataType to the matching MessageParam<T>. Reading buffers the value as text,
 * deserializes it once to learn Type and then again as the concrete generic. Writing casts by Type
 * and serializes the concrete generic. Neither direction uses the options passed in.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Brimerel.DDI.Utils;
using Brimerel.DDI.Data;

namespace Brimerel.DDI.Data.JsonConverters
{
    public class MessageParamConverter : JsonConverter<MessageParam>
    {

        public override MessageParam Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // json from serial to document format
            var jsonDoc = JsonDocument.ParseValue(ref reader);
            //json from document format back to raw text
            String json = jsonDoc.RootElement.GetRawText();
            JsonSerializerOptions d = DDIJsonSerializerOptions.GetDefaultOptions();

            // Reads the JSON only to get Type; the buffered text lets the full value be read a
            // second time, which the forward-only reader could not do.
            MessageParamInternal msgParamInt = JsonSerializer.Deserialize<MessageParamInternal>(json, d);

            switch (msgParamInt.Type)
            {
                case MessageParamDataType.Boolean:
                    return JsonSerializer.Deserialize<MessageParam<bool>>(json, d);
                case MessageParamDataType.Double:
                    return JsonSerializer.Deserialize<MessageParam<double>>(json, d);
                case MessageParamDataType.Integer:
                    return JsonSerializer.Deserialize<MessageParam<int>>(json, d);
                case MessageParamDataType.String:
                    return JsonSerializer.Deserialize<MessageParam<string>>(json, d);
                case MessageParamDataType.DateTimeOffset:
                    return JsonSerializer.Deserialize<MessageParam<System.DateTimeOffset>>(json, d);
                // Any Type outside the five cases, such as an undefined numeric value, falls back
                // to a string parameter instead of failing.
                default:
                    return JsonSerializer.Deserialize<MessageParam<string>>(json, d);
            }
        }

        public override void Write(Utf8JsonWriter writer, MessageParam value, JsonSerializerOptions options)
        {
            // Each cast requires the runtime object to be the MessageParam<T> that matches its
            // Type; a MessageParam<int> whose Type says Double throws InvalidCastException.
            switch (value.Type)
            {
                case MessageParamDataType.Boolean:
                    JsonSerializer.Serialize(writer, (MessageParam<bool>)value);
                    return;
                case MessageParamDataType.Double:
                    JsonSerializer.Serialize(writer, (MessageParam<double>)value);
                    return;
                case MessageParamDataType.Integer:
                    JsonSerializer.Serialize(writer, (MessageParam<int>)value);
                    return;
                case MessageParamDataType.String:
                    JsonSerializer.Serialize(writer, (MessageParam<string>)value);
                    return;
                case MessageParamDataType.DateTimeOffset:
                    JsonSerializer.Serialize(writer, (MessageParam<System.DateTimeOffset>)value);
                    return;
                default:
                    // Unlike Read, an unknown Type is rejected here instead of being treated as a
                    // string.
                    throw new Exception(string.Format("Unsupported data type for serialization of {0}. {1} = {2}.", "MessageParam", "DataType", value.Type));
            }
        }
    }
}
