using System;
using System.IO;
using System.Xml.Serialization;

namespace Brimerel.QUASANIX.Common.DataParams
{
  /// <summary>
  /// Loads the data component definition file...
  /// </summary>
  public static class DataConfigFileLoader
  {
      /// <summary>
    /// Loads the xml file.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="modelName">name of the model to track</param>
    /// <param name="familyName">The name of the family to track</param>
    /// <returns></returns>
      public static DataDefinition LoadFromFile(string fileName, string modelName = null, string familyName = null)
      {
        // A null or blank name returns an empty definition instead of opening a file.
        if ( string.IsNullOrWhiteSpace( fileName ) )
        {
          return new DataDefinition();
        }

        // The FileStream is opened outside the try, so a missing file throws directly, without the
        // wrapping message.
        using ( Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read) )
        {
          try
          {
            return LoadFromStream( stream, modelName, familyName );
          }
          catch ( Exception e )
          {
            throw new Exception(string.Format("Error loading data component definition file {0}", fileName), e);
          }
        }
      }
      /// <summary>
    /// Loads the xml from a stream
    /// </summary>
    /// <param name="stream">the stream of the file to load</param>
    /// <param name="modelName">name of the model to track</param>
    /// <param name="familyName">The name of the family to track</param>
    /// <returns>The data definition object loaded from the stream</returns>
    public static DataDefinition LoadFromStream(Stream stream, string modelName, string familyName)
    {
      if ( stream == null)
        return new DataDefinition();
      var serializer = new XmlSerializer(typeof(DataDefinition));
      var defn = (DataDefinition)serializer.Deserialize(stream);

      // The three updates run in this order on every loaded definition; keep this order when
      // changing them.
      defn.UpdateDataDefinition(modelName, familyName);
      defn.UpdateValueList();
      defn.UpdateSynonyms();
      return defn;
    }
  }
}
