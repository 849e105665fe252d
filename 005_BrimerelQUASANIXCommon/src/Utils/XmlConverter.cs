/*
 * Turns an object into an XML string with XmlSerializer and reads one back, logging any exception
 * and returning null or the type's default rather than throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Brimerel.QUASANIX.Common.Log;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// converter to convert a object to serialized xml string
    /// </summary>
    public static class XmlConverter
    {
        /// <summary>
        /// Serialize object to xml string 
        /// </summary>
        public static string SerializeToXml<T>(T o)
        {
            try
            {
                var memoryStream = new MemoryStream();
                var serializer = new XmlSerializer(typeof(T));
                // UTF8Encoding(false) writes no byte-order mark, so the string starts directly
                // with the XML declaration.
                var xmlTextWriter = new XmlTextWriter(memoryStream, new UTF8Encoding(false));

                serializer.Serialize(xmlTextWriter, o);
                // Reads the stream back from the writer, which wraps the same MemoryStream, so its
                // bytes include the serializer's output.
                memoryStream = (MemoryStream)xmlTextWriter.BaseStream;

                string xmlString = StringConverter.UTF8ByteArrayToString(memoryStream.ToArray());
                return xmlString;
            }
            catch (Exception e)
            {
                Logger.LogError(e);
                // Callers must handle null, because failures are logged as errors rather than
                // thrown.
                return (null);
            }
        }

        /// <summary>
        /// Deserialize xml string to a defined type object
        /// </summary>
        /// <typeparam name="T">type T</typeparam>
        public static T DeserializeFromXml<T>(ref string xmlStream)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                var memoryStream = new MemoryStream(StringConverter.StringToUTF8ByteArray(xmlStream));
                return (T)serializer.Deserialize(memoryStream);
            }
            catch (Exception e)
            {
                Logger.LogInfo(e.ToString());
                // The failure is logged at info level and default(T) is returned, so for a
                // reference type the caller sees null.
                return (default(T));
            }
        }
    }
}
