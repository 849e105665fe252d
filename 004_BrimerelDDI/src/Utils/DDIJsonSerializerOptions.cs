using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brimerel.DDI.Utils
{
    /// <summary>
    /// The serializer settings the DDI converters read and write with: web defaults (camelCase
    /// names, read case-insensitively) and the given converters.
    /// </summary>
    public static class DDIJsonSerializerOptions
    {
        public static JsonSerializerOptions GetDefaultOptions(params JsonConverter[] converters)
        {
            var options = new JsonSerializerOptions(JsonSerializerDefaults.Web);
            foreach (var converter in converters)
            {
                options.Converters.Add(converter);
            }

            return options;
        }
    }
}
