/*
 * Enumerations for describing CM properties: category, value type, user level and XML schema kind.
 * XmlType with AnonymousType=true lets XmlSerializer map the first three to anonymous schema types
 * instead of named top-level ones.
 */
using System;
using System.Xml.Serialization;

namespace Brimerel.QUASANIX.Common.CM
{
    [Serializable()]
    [XmlType(AnonymousType=true)]
    public enum CMPropertyTypeCategory
    {
        Global,
        Static,
        Dynamic
    }   // CMPropertyTypeCategory

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public enum CMPropertyTypeType
    {
        String,
        Double,
        Long
    }   // CMPropertyTypeType

    [Serializable()]
    [XmlType(AnonymousType=true)]
    public enum CMPropertyTypeUserLevel
    {
        Normal,
        Advanced,
        Expert,
        Service
    }   // CMPropertyTypeUserLevel

    /// <summary>
    /// CMXMLSchemaType carries neither attribute, so it is not set up the same way for XML mapping.
    /// </summary>
    public enum CMXMLSchemaType
    {
        PropertyDescription,
        CmFormattedData
    }   // CMXMLSchemaType
} // Brimerel.QUASANIX.Common.CM
