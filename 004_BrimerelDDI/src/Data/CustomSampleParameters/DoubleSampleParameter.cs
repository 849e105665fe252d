/*
 * Defines a double-valued sample parameter with a range, precision, unit and optional named
 * values; DataType is fixed to Double by a getter whose empty setter ignores assignments.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Brimerel.DDI.Data.CustomSampleParameters
{
    public class DoubleSampleParameter : CustomSampleParameter
    {
        public double DefaultValue { get; set; }

        [Required]
        public double MinValue { get; set; }

        [Required]
        public double MaxValue { get; set; }

        [Required]
        public int Precision { get; set; }

        [Required]
        public string Unit { get; set; }

        public bool UseValueOptionsOnly { get; set; }

        /// <summary>
        /// Maps display names to values; this class itself ties these entries neither to
        /// UseValueOptionsOnly nor to the MinValue to MaxValue range.
        /// </summary>
        public Dictionary<string, double> ValueOptions { get; set; }

        public override SampleParameterDataTypes DataType { get => SampleParameterDataTypes.Double; set { } }
    }
}
