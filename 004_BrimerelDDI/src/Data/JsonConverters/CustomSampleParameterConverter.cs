/*
 * Serializes each CustomSampleParameter as a JSON string whose text is the parameter's own JSON,
 * and reads it back by parsing that text and choosing the concrete subclass from its numeric
 * DataType. Read and Write must stay symmetric: Read calls GetString on the current token, so it
 * accepts only the string form that Write produces. Nested (de)serialization uses default
 * settings, not the caller's options.
 */
using System.Linq;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.CustomSampleParameters;
using Brimerel.DDI.Data.Tags;

namespace Brimerel.DDI.Data.JsonConverters
{
    /// <summary>
    /// Converter used for serializing and deserializing <see cref="CustomSampleParameter"/>
    /// </summary>
    public class CustomSampleParameterConverter : JsonConverter<CustomSampleParameter>
    {
        /// <inheritdoc/>
        public override bool CanConvert(Type typeToConvert)
        {
            // Don't support abstract classes
            return typeof(CustomSampleParameter).IsAssignableFrom(typeToConvert) && typeToConvert.IsClass && !typeToConvert.IsAbstract;
        }

        /// <inheritdoc/>
        public override CustomSampleParameter Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // The token must be a JSON string holding the parameter's JSON text; any other token
            // kind makes GetString throw.
            string dataString = reader.GetString();
            var jsonDoc = JsonDocument.Parse(dataString);
            // First throws if the nested object has no DataType property; the name match is
            // case-sensitive.
            var datatypeElement = jsonDoc.RootElement.EnumerateObject().First(x => x.Name == nameof(CustomSampleParameter.DataType));
            var dataTypeInt = datatypeElement.Value.GetInt32();

            // Numbers outside SampleParameterDataTypes are rejected before the cast, so the switch
            // only sees defined values.
            if (!Enum.IsDefined(typeof(SampleParameterDataTypes), dataTypeInt))
            {
                throw new NotSupportedException();
            }

            // No options are passed, so the nested text is read with default serializer settings.
            return (SampleParameterDataTypes)dataTypeInt switch
            {
                SampleParameterDataTypes.Integer => JsonSerializer.Deserialize<IntegerSampleParameter>(dataString),
                SampleParameterDataTypes.Double => JsonSerializer.Deserialize<DoubleSampleParameter>(dataString),
                SampleParameterDataTypes.Boolean => JsonSerializer.Deserialize<BooleanSampleParameter>(dataString),
                SampleParameterDataTypes.String => JsonSerializer.Deserialize<StringSampleParameter>(dataString),
                _ => throw new NotSupportedException()
            };
        }

        /// <inheritdoc/>
        public override void Write(Utf8JsonWriter writer, CustomSampleParameter value, JsonSerializerOptions options)
        {
            // Each branch serializes by the concrete type so subclass properties are included,
            // then writes the UTF-8 bytes as an escaped string value.
            if (value is IntegerSampleParameter integerTag)
            {
                writer.WriteStringValue(JsonSerializer.SerializeToUtf8Bytes(integerTag));
            }
            else if (value is DoubleSampleParameter doubleTag)
            {
                writer.WriteStringValue(JsonSerializer.SerializeToUtf8Bytes(doubleTag));
            }
            else if (value is BooleanSampleParameter booleanTag)
            {
                writer.WriteStringValue(JsonSerializer.SerializeToUtf8Bytes(booleanTag));
            }
            else if (value is StringSampleParameter stringTag) 
            {
                writer.WriteStringValue(JsonSerializer.SerializeToUtf8Bytes(stringTag));
            }
            else if (value != null)
            {
                // This serializes by the base type, so only base-class properties are written; a
                // null value writes nothing.
                writer.WriteStringValue(JsonSerializer.SerializeToUtf8Bytes(value as CustomSampleParameter));
            }
        }
    }
}
