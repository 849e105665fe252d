using System.ComponentModel.DataAnnotations;

namespace Brimerel.DDI.Data.CustomSampleParameters
{
    /// <summary>
    /// String type sample parameter definition
    /// </summary>
    public class StringSampleParameter : CustomSampleParameter
    {
        /// <summary>
        /// Gets and sets the default value.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets and sets the maximum length that is allowed for this sample parameter
        /// </summary>
        [Required]
        public int Length { get; set; }

        /// <summary>
        /// Specifies the DataType of this property. This value is automatically set and
        /// should not be overridden. Read-only.
        /// </summary>
        public override SampleParameterDataTypes DataType { get => SampleParameterDataTypes.String; set { } }
    }
}
