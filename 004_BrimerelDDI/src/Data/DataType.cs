/*
 * Names the value types a data item can carry, from scalars to arrays, maps and the MD arrays, and
 * pairs each member with a lower camel-case name through EnumMember for the
 * JsonStringEnumMemberConverter attached here.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Brimerel.DDI.Data.JsonConverters;

namespace Brimerel.DDI.Data
{
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum DataType
    {
        /// <summary>
        /// Paired names drop the Type suffix of the C# name, so StringType pairs with string and
        /// DoubleType with double; renaming a member leaves its EnumMember value untouched.
        /// </summary>
        [EnumMember(Value = "string")]
        StringType,
        [EnumMember(Value = "integer")]
        Integer,
        [EnumMember(Value = "double")]
        DoubleType,
        [EnumMember(Value = "boolean")]
        Boolean,
        [EnumMember(Value = "dateTimeOffset")]
        DateTimeOffset,
        [EnumMember(Value = "stringArray")]
        StringArray,
        [EnumMember(Value = "integerArray")]
        IntegerArray,
        [EnumMember(Value = "doubleArray")]
        DoubleArray,
        [EnumMember(Value = "booleanArray")]
        BooleanArray,
        [EnumMember(Value = "dateTimeOffsetArray")]
        DateTimeOffsetArray,
        [EnumMember(Value = "integerMap")]
        IntegerMap,
        [EnumMember(Value = "doubleMap")]
        DoubleMap,
        [EnumMember(Value = "integerMDArray")]
        IntegerMDArray,
        [EnumMember(Value = "doubleMDArray")]
        DoubleMDArray
    }
}
