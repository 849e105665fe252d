namespace Brimerel.DDI.Data.CustomSampleParameters
{
    /// <summary>
    /// Defines various supported sample parameter data types.
    /// </summary>
    public enum SampleParameterDataTypes
    {
        /// <summary>
        /// Adding members at the end keeps existing numeric values unchanged.
        /// </summary>
        Boolean,
        Double,
        Integer,
        String
    }
}
