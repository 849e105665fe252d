namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// A mass-to-charge computed ions m/z for a scan of a fragmented molecule used by a ISearchEngineResult.
  /// </summary>
  public interface IMatchedIon
  {
    /// <summary>
    /// The m/z ratio
    /// </summary>
    double MZ { get; set; }

    /// <summary>
    /// The ion number
    /// </summary>
    int Number { get; set; }

    /// <summary>
    /// The type of ion.
    /// </summary>
    int Type { get; set; }
  }
}
