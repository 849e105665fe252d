namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// Primary enumeration used by simulator to select one of several search engines that can be used to search against data and fasta.
  /// </summary>
  public enum SearchEngineType
  {
    /// <summary>
    /// Values are given explicitly, so reordering the members does not change their numbers.
    /// </summary>
    Sequence = 0,
    Library = 1,
    Alignment = 2,
    NextPointPrediction = 3
  }
}
