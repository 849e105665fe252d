/*
 * Base definition of a custom sample parameter; subclasses override the virtual DataType to pin it
 * to their own type, while this base class stores whatever is assigned.
 */
using System.ComponentModel.DataAnnotations;

namespace Brimerel.DDI.Data.CustomSampleParameters
{
    public class CustomSampleParameter
    {
        [Required]
        public string Id { get; set; }

        [Required]
        public string Name { get; set; }

        public string Description { get; set; }

        public bool Required { get; set; }

        [Required]
        public virtual SampleParameterDataTypes DataType { get; set; }
    }
}
