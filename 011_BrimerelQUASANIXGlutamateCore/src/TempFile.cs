namespace Brimerel.QUASANIX.Glutamate.Core
{
  /// <summary>
  /// A session's temporary file, the type of ISearchEngineUtils.LastActiveDB (the FastaDB last
  /// searched against). The search engines that implement ISearchEngineUtils create and clean it up;
  /// no member of it is called in this library.
  /// </summary>
  public class TempFile
  {
  }
}
