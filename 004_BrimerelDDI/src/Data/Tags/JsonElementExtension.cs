using System.Diagnostics.CodeAnalysis;
using System.Text.Json;

namespace Brimerel.DDI.Data.Tags
{
    /// <summary>
    /// Json element extension functionality
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class JsonElementExtension
    {
        /// <summary>
        /// Get the tag value from the given element
        /// </summary>
        /// <param name="element">The element to extract the value from</param>
        /// <param name="tagDatatype">The tag datatype</param>
        /// <returns></returns>
        public static object GetTagValue(this JsonElement element, TagDataType tagDatatype)
        {
            // A value kind that does not match the tag type makes the getter throw, and Integer
            // also throws if the number does not fit in Int32. Any other type returns the element
            // itself.
            return tagDatatype switch
            {
                TagDataType.Boolean => element.GetBoolean(),
                TagDataType.Integer => element.GetInt32(),
                TagDataType.Double => element.GetDouble(),
                TagDataType.String => element.GetString(),
                _ => element
            };
        }
    }
}
