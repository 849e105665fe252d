using System.Reflection;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// Base of the validators that check XML documents against an XSD embedded in an assembly.
    /// </summary>
    public abstract class XMLSchemaValidator
    {
        /// <summary>
        /// The assembly that embeds the schema.
        /// </summary>
        public abstract Assembly ResourceAssembly { get; }

        /// <summary>
        /// The namespace of the embedded schema resources.
        /// </summary>
        public abstract string ResourceNamespace { get; }

        /// <summary>
        /// The file name of the main schema.
        /// </summary>
        public abstract string MainXSDFileName { get; }
    }
}
