/*
 * Converts Tag values polymorphically. Reading first decodes each tag as the base Tag to learn its
 * TagDataType, then decodes the same JSON again as IntegerTag, DoubleTag, BooleanTag, StringTag or
 * plain Tag. Writing serializes the runtime type so that subclass properties are kept. Both
 * directions use the converter's own options, not the ones passed in.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Brimerel.DDI.Utils;
using Brimerel.DDI.Data.Tags;

namespace Brimerel.DDI.Data.JsonConverters
{
    public class TagConverter : JsonConverter<Tag>
    {
        /// <summary>
        /// Accepts Tag and any concrete class derived from it; abstract types are rejected.
        /// </summary>
        public override bool CanConvert(Type typeToConvert)
        {
            return typeof(Tag).IsAssignableFrom(typeToConvert) &&
                typeToConvert.IsClass && !typeToConvert.IsAbstract;
        }

        // This does not support root level tags by design. The expectation is that
        // tags will be either properties (in which case they belong to an object)
        // or array elements (in which case they belong to an array).
        public override Tag Read(ref Utf8JsonReader reader, Type typeToConvert,
            JsonSerializerOptions options)
        {
            // Make a copy
            Utf8JsonReader readerForCast = reader;

            // Utf8JsonReader is a struct, so the copy above keeps the start position while this
            // call moves the real reader past the whole value, as the serializer expects of Read.
            Tag tag = JsonSerializer.Deserialize<Tag>(ref reader, _serializerOptions)!;

            // Rejects numeric DataType values that lie outside TagDataType, such as 9, before the
            // dispatch below.
            if (!Enum.IsDefined(typeof(TagDataType), tag.DataType))
            {
                throw new NotSupportedException(
                    $"Tag type {tag!.DataType} not supported");
            }

            return tag!.DataType switch
            {
                TagDataType.Integer =>
                    JsonSerializer.Deserialize<IntegerTag>(ref readerForCast,
                        _serializerOptions),

                TagDataType.Double =>
                    JsonSerializer.Deserialize<DoubleTag>(ref readerForCast,
                        _serializerOptions),

                TagDataType.Boolean =>
                    JsonSerializer.Deserialize<BooleanTag>(ref readerForCast,
                        _serializerOptions),

                TagDataType.String =>
                    JsonSerializer.Deserialize<StringTag>(ref readerForCast,
                        _serializerOptions),

                TagDataType.None =>
                    JsonSerializer.Deserialize<Tag>(ref readerForCast,
                        _serializerOptions),

                _ => throw new NotSupportedException(
                    $"unknown tag type: {tag.DataType}")
            };
        }

        public override void Write(Utf8JsonWriter writer, Tag tag,
            JsonSerializerOptions options)
        {
            JsonSerializer.Serialize(writer, tag, tag.GetType(),
                _serializerOptions);
        }

        /// <summary>
        /// Built once per converter instance by passing a JsonStringEnumConverter to
        /// GetDefaultOptions, so that enums inside tags can be handled as names.
        /// </summary>
        private readonly JsonSerializerOptions _serializerOptions =
            DDIJsonSerializerOptions.GetDefaultOptions(
                new JsonStringEnumConverter());
    }
}
