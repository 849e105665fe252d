namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// An enumeration = AnalyzerType = IT / Linear Trap or FT / FTOrbip; 
  /// </summary>
  public enum AnalyzerType
  {
    /// <summary>
    /// IT is listed first, so it is the default value of an unset AnalyzerType.
    /// </summary>
    IT,
    FT
  }
}
