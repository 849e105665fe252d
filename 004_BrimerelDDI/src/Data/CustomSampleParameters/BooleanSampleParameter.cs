/*
 * Defines a boolean sample parameter; its DataType getter always returns Boolean, and the empty
 * setter discards any value that a deserializer or caller assigns.
 */
using System.Collections.Generic;

namespace Brimerel.DDI.Data.CustomSampleParameters
{
    public class BooleanSampleParameter : CustomSampleParameter
    {
        public bool DefaultValue { get; set; }

        public bool UseValueOptionsOnly { get; set; }

        public Dictionary<string, bool> ValueOptions { get; set; }

        public override SampleParameterDataTypes DataType { get => SampleParameterDataTypes.Boolean; set { } }
    }
}
