/*
 * Represents a TimeSpan in JSON as a plain number of minutes, fractions allowed: 1.5 reads as 90
 * seconds, and a two-hour span writes as 120.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brimerel.DDI.Data.JsonConverters
{
    public class TimeSpanConverter : JsonConverter<TimeSpan>
    {
        public override TimeSpan Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
                    TimeSpan.FromMinutes(reader.GetDouble());

        public override void Write(Utf8JsonWriter writer, TimeSpan value, JsonSerializerOptions options) =>
            writer.WriteNumberValue(value.TotalMinutes);
    }
}
