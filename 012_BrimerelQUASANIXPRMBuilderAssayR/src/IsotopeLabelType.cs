namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// Enumeration value for acceptable isotope label types.
    /// </summary>
    /// <remarks> These values represent a "functional" isotope label type. There can be many
    /// unique isotope labels for a precursor that functionally represent the same IsotopeLabelType,
    /// when used in the Skyline quantitation workflow.
    /// </remarks>
    public enum IsotopeLabelType { Heavy = 0, Light = 1 }
}
