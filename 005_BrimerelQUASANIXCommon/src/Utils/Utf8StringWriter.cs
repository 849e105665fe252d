using System.IO;
using System.Text;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Make XmlSerializer to recognize UTF-8 encoding
    /// </summary>
    public sealed class Utf8StringWriter : StringWriter
    {
        /// <summary>
        /// Encoding
        /// </summary>
        public override Encoding Encoding
        {
            get
            {
                // StringWriter normally reports UTF-16. Reporting UTF-8 makes XmlSerializer write
                // an encoding="utf-8" declaration.
                return Encoding.UTF8;
            }
        }

        /// <summary>
        /// Utf8StringWriter
        /// </summary>
        /// <param name="sb">sb</param>
        public Utf8StringWriter(StringBuilder sb) : base(sb) { }
    }
}
