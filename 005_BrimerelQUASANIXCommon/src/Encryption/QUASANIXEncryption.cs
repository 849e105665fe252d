using System.IO;
using System.Xml.Linq;

namespace Brimerel.QUASANIX.Common.Encryption
{
    /// <summary>
    /// File access for the QUASANIX configuration files. The files are read and written as they stand.
    /// </summary>
    public static class QUASANIXEncryption
    {
        /// <summary>
        /// Reads the whole file into a memory stream positioned at its start.
        /// </summary>
        public static MemoryStream ReadFileToStream(string fileName)
        {
            return new MemoryStream(File.ReadAllBytes(fileName));
        }

        /// <summary>
        /// Reads the file as an XML document.
        /// </summary>
        public static XDocument ReadFileToXDocument(string fileName)
        {
            using (MemoryStream stream = ReadFileToStream(fileName))
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// Writes the whole content of the stream to the file, whatever the stream's position.
        /// </summary>
        /// <returns>True when the file was written.</returns>
        public static bool WriteFile(MemoryStream stream, string fileName)
        {
            File.WriteAllBytes(fileName, stream.ToArray());
            return true;
        }
    }
}
