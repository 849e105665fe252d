namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// Generic Interface for some facilities shared among Glutamate Simulation Targets
  /// </summary>
  public interface ISearchEngineUtils
  {
    /// <summary>
    /// String utility that can be used one the search engine fails to compute.
    /// </summary>
    string GetLastError();

    /// <summary>
    /// Helprer function for getting a string representation of a shared search engine config. This can be used if the client wants to display helpful reference or logging information about previous search settings for a search engine.
    /// </summary>
    string GetSettingsString();

    /// <summary>
    /// contains the search engine's computed search engine result used for browsing results for spectra that were of interest.
    /// </summary>
    string LastCreatedRawFile { get; set; }

    /// <summary>
    /// The FastaDB that the search engine has searched against.
    /// </summary>
    TempFile LastActiveDB { get; set; }
    
    /// <summary>
    /// a very important step as TempFile handles regulating the session memory of the QUASANIX Apps and ensures that all the  hidden file references are properly dereferenced so that they can be garbage collected.
    /// </summary>
    bool CleanUp();
  }
}
