using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brimerel.DDI.Data.JsonConverters
{
    /// <summary>
    /// A json converter for an enumeration
    /// </summary>
    /// <typeparam name="TEnum">Enumeration type this converter can work with</typeparam>
    public class EnumConverter<TEnum> : JsonConverter<TEnum> where TEnum : Enum
    {
        /// <inheritdoc cref="JsonConverter{T}.Read(ref Utf8JsonReader, Type, JsonSerializerOptions)" />
        public override TEnum Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var enumType = typeof(TEnum);

            // ParseValue consumes the whole value and leaves the reader at its end, as a
            // converter's Read must.
            var document = JsonDocument.ParseValue(ref reader);

            string stringValue;
            // A string token gives its unescaped text and any other token gives its raw text. So
            // both "Running" and 2 reach Enum.Parse, which also takes numbers that name no member.
            if (document.RootElement.ValueKind == JsonValueKind.String)
            {
                stringValue = document.RootElement.GetString();
            }
            else
            {
                stringValue = document.RootElement.GetRawText();
            }

            // Any parse failure is rethrown as a JsonException, including the text "null" from a
            // null token.
            try
            {
                // A bit lousey: we handle case insensitive by using the Enum.Parse method with a 'true' value.
                var value = Enum.Parse(enumType, stringValue, true);
                return (TEnum)value;
            }
            catch
            {
                // No worries, we can just buble the exception up, since we are only here because the enum could not be parsed,
                // which is exactly what enum.parse does too.
                throw new JsonException($"The value '{stringValue}' is not valid for enumeration {enumType}.");
            }
        }

        /// <inheritdoc cref="JsonConverter{T}.Write(Utf8JsonWriter, T, JsonSerializerOptions)" />
        public override void Write(Utf8JsonWriter writer, TEnum value, JsonSerializerOptions options)
        {
            // When serializing back, we will just use the name, and not the numerical value.
            JsonSerializer.Serialize(writer, value.ToString(), options);
        }
    }
}
