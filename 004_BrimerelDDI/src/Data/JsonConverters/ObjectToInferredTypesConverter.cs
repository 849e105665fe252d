/*
 * Maps JSON values of declared type object to natural CLR values instead of JsonElement on read,
 * and writes objects by their runtime type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brimerel.DDI.Data.JsonConverters
{
    [ExcludeFromCodeCoverage]
    public class ObjectToInferredTypesConverter : JsonConverter<object>
    {
        public override object Read(
          ref Utf8JsonReader reader,
          Type typeToConvert,
          JsonSerializerOptions options) =>
          reader.TokenType switch
          {
              JsonTokenType.True => true,
              JsonTokenType.False => false,
              JsonTokenType.Number => reader.TryGetInt64(out long l) ?
                (object)l : reader.GetDouble(),
              JsonTokenType.String => reader.TryGetDateTime(out DateTime datetime) ?
                (object)datetime : reader.GetString(),
              JsonTokenType.Null => null,
              _ => JsonDocument.ParseValue(ref reader).RootElement.Clone()
          };

        public override void Write(
          Utf8JsonWriter writer,
          object objectToWrite,
          JsonSerializerOptions options)
        {
            JsonSerializer.Serialize(
              writer,
              objectToWrite,
              objectToWrite.GetType(),
              options);
        }
    }
}
