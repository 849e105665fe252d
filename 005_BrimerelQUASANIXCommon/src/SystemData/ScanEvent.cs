using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace Brimerel.QUASANIX.Common.SystemData
{
    /// <summary>
    /// One scan event of a scan definition.
    /// </summary>
    [DataContract]
    public class ScanEvent
    {
        /// <summary>
        /// Writes the scan events to the file as indented XML, replacing the file.
        /// </summary>
        public static void WriteToFile(string fileName, List<ScanEvent> scanEvents)
        {
            var serializer = new DataContractSerializer(typeof(List<ScanEvent>));
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                serializer.WriteObject(writer, scanEvents);
            }
        }
    }
}
