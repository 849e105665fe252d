using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using Brimerel.QUASANIX.Common.Log;

namespace Brimerel.QUASANIX.Common.VIExtension
{
    /// <summary>
    /// This class has methods to convert a data contract to xml and vice versa.
    /// </summary>
    public class VIExtDataContractSerializer
    {

        /// <summary>
        /// Converts a data contract to its xml representation.
        /// </summary>
        /// <param name="dataContractToBeSerialized">Data contract to be serialized</param>
        /// <returns>Returns the xml data contract</returns>
        public static string ToXml<T>(T dataContractToBeSerialized) where T : class
        {
            // Serialize a data contract to xml and return the xml contract
            DataContractSerializer dataContractSerializer = new DataContractSerializer(dataContractToBeSerialized.GetType());
            // XmlTextWriter writes into the StringWriter, and the result is read back through
            // writer.ToString(). A null argument throws at GetType() before this point, and the
            // exception is not caught.
            using (StringWriter writer = new StringWriter())
            using (XmlTextWriter xmlTextWriter = new XmlTextWriter(writer))
            {
                dataContractSerializer.WriteObject(xmlTextWriter, dataContractToBeSerialized);
                // The XML is read while the writers are still open, before they are disposed. No
                // XML declaration is emitted here.
                return writer.ToString();
            }
        }


        /// <summary>
        /// Converts an Xml data contract to an object. 
        /// </summary>
        /// <param name="xmlDataContract">Data contract to be deserialized</param>
        /// <param name="t">Type to which xml data contract has to be deserialized</param>
        /// <returns>Returns an object which can be typecasted into type t</returns>
        public static object FromXml(string xmlDataContract, Type t)
        {
            // Any failure, including malformed XML or a type mismatch, is logged and turned into a
            // null return rather than thrown.
            try
            {
                // Deserialize xml to a data contract and return the deserialized object
                var deserializer = new DataContractSerializer(t);
                using (StringReader stringReader = new StringReader(xmlDataContract))
                using (XmlTextReader xmlTextReader = new XmlTextReader(stringReader))
                {
                    // DTD processing is prohibited, so input containing a DOCTYPE is rejected and
                    // logged instead of being expanded.
                    xmlTextReader.DtdProcessing = DtdProcessing.Prohibit;
                    return deserializer.ReadObject(xmlTextReader);
                }
            }
            catch (Exception ex)
            {
                // A null t throws here inside the catch block, and that exception escapes to the
                // caller.
                Logger.LogError(ex, "Error deserializing data contract. Type: " + t.FullName);
            }

            return null;
        }

        /// <summary>
        /// Converts loosely typed xml to specific type objects.
        /// </summary>
        /// <typeparam name="T">Type specification</typeparam>
        /// <param name="xmlDataContract">Xml data contract that needs to be converted to type T</param>
        /// <returns>Object of type T on successful conversion. Returns null if there was an error 
        /// during conversion</returns>
        public static T FromXml<T>(string xmlDataContract) where T : class
        {
            // A null result from FromXml casts to null. A result that is not a T throws
            // InvalidCastException, which this method does not catch.
            return (T)FromXml(xmlDataContract, typeof(T));
        }

    }

    /// <summary>
    /// The fixed Guid gives this contract a stable identity, so changing it breaks anyone that
    /// looks it up by that value.
    /// </summary>
    [DataContract, Guid("EB423B54-3237-4366-AF88-C0A39B77D0A3")]
    public class VIExtTestRequest
    {
        /// <summary>
        /// Test Request.
        /// </summary>
        [DataMember]
        public string Request { get; set; }
    }
}
