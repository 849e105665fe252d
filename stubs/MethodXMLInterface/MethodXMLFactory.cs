// Stand-in for the instrument maker's method-writing library (not to be had): the entry point and
// the interface that the survey creator (001) and the assay refinement (012) call.
using Brimerel.QUASANIX.MethodXMLFactory;

namespace Brimerel.QUASANIX.MethodXMLInterface
{
    /// <summary>
    /// Opens a method, applies a modification XML to it and saves the result.
    /// </summary>
    public interface IMethodXML
    {
        void Open(string method_path);
        void ApplyMethodModificationsFromXML(string modification_xml);
        void SaveAs(string method_path);
    }

    public static class MethodXMLFactory
    {
        /// <summary>
        /// A context for one instrument model and software version; Create gives its method writer.
        /// </summary>
        public static MethodXMLContext CreateContext(string instrument_model, string version)
        {
            return new MethodXMLContext(instrument_model, version);
        }
    }
}
