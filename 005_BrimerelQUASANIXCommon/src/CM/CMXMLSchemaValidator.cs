using System;
using System.Reflection;
using Brimerel.QUASANIX.Common.Utils;

namespace Brimerel.QUASANIX.Common.CM
{
    /// <summary>
    /// Picks the XSD to check property-list documents against, based on which schema type was
    /// requested.
    /// </summary>
    public class CMXMLSchemaValidator : XMLSchemaValidator
    {
        private CMXMLSchemaType SchemaType { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CMXMLSchemaValidator"/> class.
        /// </summary>
        /// <param name="schemaType">Type of the schema.</param>
        public CMXMLSchemaValidator(CMXMLSchemaType schemaType)
        {
            SchemaType = schemaType;
        }

        /// <summary>
        /// Gets the embedded resource assembly
        /// </summary>
        /// <value>
        /// The embedded resource assembly.
        /// </value>
        public override Assembly ResourceAssembly
        {
            get
            {
                // If loading the assembly fails for any reason, this returns null instead of
                // throwing, so the base class must handle a missing assembly.
                Assembly assem;
                try
                {
                    // LoadFrom resolves the relative file name against the process's current
                    // directory.
                    assem = Assembly.LoadFrom("BrimerelFisher.Janus.VI.dll");
                }
                catch
                {
                    assem = null;
                }
                return assem;
            }
        }

        /// <summary>
        /// Gets the namespace of the embedded xsd.
        /// </summary>
        /// <value>
        /// The namespace of the embedded resource.
        /// </value>
        public override string ResourceNamespace
        {
            get
            {
                return "BrimerelFisher.Janus.VI";
            }
        }

        /// <summary>
        /// Gets main schema file name
        /// </summary>
        /// <value>
        /// The name of the main schema file.
        /// </value>
        public override string MainXSDFileName
        {
            get
            {
                // Any schema type not listed here falls back to the property description schema.
                switch (SchemaType)
                {
                    case CMXMLSchemaType.PropertyDescription:
                        return "PropertyDescription.xsd";
                    case CMXMLSchemaType.CmFormattedData:
                        return "CmFormattedData.xsd";                    
                }

                return "PropertyDescription.xsd";
            }
        }
    }
}
