namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// The kind of score asked of a search result (ISearchEngineResult.GetScore). The search engines
  /// that implement ISearchEngineResult define which scores they report; no member is named in this
  /// library.
  /// </summary>
  public enum ScoreType
  {
  }
}
