using System;
using System.Runtime.Serialization;
using System.Xml;

namespace Brimerel.QUASANIX.Framework.WS
{
    /// <summary>
    /// Resolver used when Start or Connect is given none: a type is written under its full name
    /// and assembly, as DataType carries types, and read back by them, so either side can read
    /// any type it has.
    /// </summary>
    internal sealed class WSTypeResolver : DataContractResolver
    {
        public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
        {
            // Only the core library's plain types (bool, Guid, byte[], ...) go under their standard
            // names: the reading side resolves those without knowing the type beforehand.
            if (type.Assembly == typeof(object).Assembly && !type.IsGenericType
                && knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace))
            {
                return true;
            }
            var dictionary = new XmlDictionary();
            typeName = dictionary.Add(XmlConvert.EncodeLocalName(type.FullName));
            typeNamespace = dictionary.Add(type.Assembly.FullName);
            return true;
        }

        public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
        {
            return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null)
                ?? Type.GetType(XmlConvert.DecodeName(typeName) + ", " + typeNamespace);
        }
    }
}
