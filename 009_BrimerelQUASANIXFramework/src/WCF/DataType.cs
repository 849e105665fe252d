/*
 * Carries a CLR type across a data contract as its assembly-qualified name and resolves it back to
 * a Type on first use at the receiving end.
 */
using System;
using System.Runtime.Serialization;
using Brimerel.QUASANIX.Framework.Log;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Framework.WCF
{
    [Serializable, DataContract]
    public class DataType
    {
        /// <summary>
        /// Shared by all instances and keyed by type name. A name whose resolution throws is logged
        /// only once per process, however many instances fail on it.
        /// </summary>
        private static HashSet<string> _errorReported = new HashSet<string>();

        /// <summary>
        /// Not a data member, so after deserialization only DataTypeName is present and this starts
        /// out null.
        /// </summary>
        private Type _dataType;

        public static DataType GetDataType<T>()
        {
            return GetDataType(typeof(T));
        }

        public static DataType GetDataType(Type t)
        {
            return new DataType(t);
        }

        public DataType()
        {
        }

        private DataType(Type t)
        {
            _dataType = t;
            DataTypeName = t.AssemblyQualifiedName;
        }

        [DataMember]
        string DataTypeName { get; set; }

        public Type Type
        {
            get
            {
                // A null result is not cached as a failure, so an unresolved name is looked up
                // again on every read. Type.GetType(string) returns null for an unknown name
                // rather than throwing, so only names that make it throw, such as a null name, are
                // logged.
                if (_dataType == null)
                {
                    try
                    {
                        _dataType = Type.GetType(DataTypeName);
                    }
                    catch (Exception e)
                    {
                        if (!_errorReported.Contains(DataTypeName))
                        {
                            Logger.LogError("DataTypeGetTypeFailed", "Brimerel.QUASANIX.Framework.DataType.get_Type", "DataType.get_Type Failed.", e);
                            _errorReported.Add(DataTypeName);
                        }
                    }
                }
                return _dataType;
            }
        }
    }
}
