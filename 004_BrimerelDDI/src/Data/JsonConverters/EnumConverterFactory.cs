/*
 * Creates an EnumConverter for the single enum type TEnum, so options can register name-based,
 * case-insensitive handling for one enum at a time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brimerel.DDI.Data.JsonConverters
{
    /// <summary>
    /// A factory which allows a generic deserialization of enums
    /// </summary>
    /// <typeparam name="TEnum">Enumeration to use</typeparam>
    public class EnumConverterFactory<TEnum> : JsonConverterFactory where TEnum : Enum
    {
        /// <inheritdoc cref="JsonConverterFactory.CanConvert(Type)"/>
        public override bool CanConvert(Type typeToConvert)
        {
            if (!typeToConvert.IsEnum)
            {
                return false;
            }

            // Only the exact TEnum type matches; other enums are left to other converters.
            return typeToConvert == typeof(TEnum);
        }

        /// <inheritdoc cref="JsonConverterFactory.CreateConverter(Type, JsonSerializerOptions)"/>
        [SuppressMessage("Reliability", "CA1062:Validiere Argumente von öffentlichen Methoden", Justification = "<Pending>")]
        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
        {
            // When CanConvert has passed, typeToConvert equals TEnum, so this builds
            // EnumConverter<TEnum> through reflection.
            return (JsonConverter)Activator.CreateInstance(typeof(EnumConverter<>).MakeGenericType(typeToConvert));
        }
    }
}
