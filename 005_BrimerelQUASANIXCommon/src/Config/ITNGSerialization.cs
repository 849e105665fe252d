/*
 * Hooks for XML-deserialized types: one call after deserialization, and one matching
 * XmlSerializer's unknown-element event signature.
 */
using System;
using System.Xml.Serialization;

namespace Brimerel.QUASANIX.Common.Config
{
    public interface ITNGSerialization
    {
        void OnPostDeserialization();
        void OnUnknownXmlElement(Object sender, XmlElementEventArgs e);
    }  // ITNGSerialization
}
