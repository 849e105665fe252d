namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// This interface is a short-lived construct will contain a parameter that will looks for specific particles that we want to correlate some evidence to.
  /// </summary>
  public interface ISearchParameters
  {
    /// <summary>
    /// the scan number to search with.
    /// </summary>
    int ScanNumber { get; set; }

    /// <summary>
    /// Precursor mass for search show a large or small range is allowed from the center of the range to the increment up and down.
    /// </summary>
    double PrecursorMZ { get; set; }

    /// <summary>
    /// Masses, Intensities and Widths are separate arrays, and no length rule is enforced here.
    /// Callers must keep them the same length if index i is to describe one peak across all three.
    /// </summary>
    int PrecursorZ { get; set; }
    double[] Masses { get; set; }
    double[] Intensities { get; set; }
    double[] Widths { get; set; }

    /// <summary>
    /// Which filter is being searched against.
    /// </summary>
    int FilterIndex { get; set; }
 
    /// <summary>
    /// the maximum length in search that searcher should do.
    /// </summary>
    double MaximumSearchDuration { get; set; }
  }
}
