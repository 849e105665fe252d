using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Brimerel.DDI.Utils;

namespace Brimerel.DDI.Data.JsonConverters
{
    /// <summary>
    /// Json element extension functionality
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class JsonElementExtension
    {
        /// <summary>
        /// Gets an inferred value of the json element
        /// </summary>
        /// <param name="element">The element</param>
        /// <returns>An inferred value of the element</returns>
        public static object GetInferredValue(this JsonElement element)
        {
            // New options are built on every call. The returned runtime type is whatever
            // ObjectToInferredTypesConverter produces for this element.
            var options = DDIJsonSerializerOptions.GetDefaultOptions(new ObjectToInferredTypesConverter());
            return JsonSerializer.Deserialize<object>(element, options);
        }
    }
}
