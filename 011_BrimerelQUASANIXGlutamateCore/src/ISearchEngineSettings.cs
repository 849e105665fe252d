using System.Collections.Generic;

namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// Generic Interface for setting a search engine's options for choosing parameters about a search.
  /// </summary>
  public interface ISearchEngineSettings
  {
    /// <summary>
    /// The full file path to the Fasta DB file to search against.
    /// </summary>
    string DatabaseFilePath { get; set; }

    /// <summary>
    /// Enables multithreaded searching for Simulator
    /// </summary>
    int NumberOfThreads { get; set; }

    /// <summary>
    /// The kind of Analyzer used in a search, which can be IT - ion trap, or FT.
    /// </summary>
    AnalyzerType Analyzer { get; set; }

    /// <summary>
    /// Generic setter for setting a value T in a setting variable, strongly typed. Implementers should override to do specialized logic for chosen settings.
    /// </summary>
    /// <typeparam name="T">The type of variable to set.</typeparam>
    /// <param name="setting">Name of setting variable.</param>
    /// <param name="value">Setting variable to be set to search engine config.</param>
    void SetSetting<T>(string setting, T value);

    /// <summary>
    /// Generic getter for retreiving a setting variable from a search engine config, and setting it as some generic object. Does not do any strong typing.
    /// </summary>
    /// <param name="setting">Name of setting to retrieve.</param>
    object GetSetting(string setting);

    /// <summary>
    /// Gets some form of iterator returning the set of keys that can be checked against for valid setting keys.
    /// </summary>
    IEnumerable<string> GetKeys();

    /// <summary>
    /// The maximum time allowed to run in the search before cancelling.
    /// </summary>
    double MaximumSearchTimeMs { get; set; }

    /// <summary>
    /// Which filter is being searched against.
    /// </summary>
    int FilterIndex { get; set; }

    /// <summary>
    /// A unique key identifying a search instance - so multiple different search instances can run side by side.
    /// </summary>
    int InstanceHash { get; set; }

    /// <summary>
    /// Toggle for MultiPrecursor Searching.
    /// </summary>
    bool MultiPrecursorSearching { get; set; }

    /// <summary>
    /// Is the search a targeted search or a default search from Q Exactive machines.
    /// </summary>
    bool IsTargetedSearch { get; set; }

    /// <summary>
    /// Precursor mass for search show a large or small range is allowed from the center of the range to the increment up and down.
    /// </summary>
    double PrecursorMassTolerance { get; set; }

    /// <summary>
    /// PrecursorMassUnitTolerance - MZ, M/z, ppm.
    /// </summary>
    PrecursorMassToleranceType PrecursorMassType { get; set; }

    /// <summary>
    /// Toggle whether to show debug level logging or not to client side browser developer console. Can be used to inspect any sort of logging needed from simulator server-side to client side.
    /// </summary>
    bool DebugLogging { get; set; }

    /// <summary>
    /// Toggle whether the search engine runs in simulator mode.
    /// </summary>
    bool SimulatorMode { get; set; }

  }
}
