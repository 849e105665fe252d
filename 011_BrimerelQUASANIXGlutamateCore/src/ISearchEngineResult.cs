using System.Collections.Generic;

namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// One search result for a scan. Retention time is exposed both as a settable property and
  /// through GetRetentionTimeSeconds, and nothing here ties the two together. GetQueriedMZs pairs
  /// each m/z with an int, so equal m/z values with different indices stay as separate set entries.
  /// </summary>
  public interface ISearchEngineResult
  {
    /// <summary>
    /// the Retention Time in seconds and has no effect on the search's raw results.
    /// </summary>
    float RetentionTimeSeconds { get; set; }
    /// <summary>
    /// The polarity of the result.
    /// </summary>
    Polarity polarity { get; set; }

    /// <summary>
    /// A getter for the retreived search data to a particular type.
    /// </summary>
    /// <param name="type">The Score.ScoreType based on score trait</param>
    float GetScore(ScoreType type);

    /// <summary>
    /// A getter for the retreived search scan number used to identify a scan used in the search.
    /// </summary>
    int GetScanNumber();

    /// <summary>
    /// A getter for the retreived total search time in milliseconds for benchmarks.
    /// </summary>
    float GetSearchTimeMS();

    /// <summary>
    /// A getter for the retreived search data about charge state (+/-1...3+).
    /// </summary>
    short GetChargeState();

    /// <summary>
    /// A getter for the retreived search data chemical precursor mass of a molelcular even.
    /// </summary>
    double GetPrecursorMZ();

    /// <summary>
    /// A getter for the retreived search data IMatchIon, matched hits for ions given theoretical particles.
    /// </summary>
    IList<IMatchedIon> GetMatchedIons();

    /// <summary>
    /// A getter for the retreived search data hashset of all provided points along a curve for Theoretical Spectrum.
    /// </summary>
    HashSet<(double value, int i)> GetQueriedMZs();

    /// <summary>
    /// A getter for the retreived search data reterieval time in seconds which has no effect on the ISearchEngineResult's raw results.
    /// </summary>
    float GetRetentionTimeSeconds();
  }
}
