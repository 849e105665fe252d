/*
 * Describes extra tabular data attached to an activity. ExtendedActivityData holds a list of
 * ExtendedData tables, and each table maps string keys to lists of DataInfo name/value entries.
 * DataInfoComparer decides when two entries match: it compares values as numbers for double or
 * float types and as strings otherwise.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [Serializable]
    [DataContract]
    public class ExtendedActivityData
    {
        [DataMember]
        public int ActivityID { get; set; }
        [DataMember]
        public List<ExtendedData> ExtendedDataList { get; set; }

        public ExtendedActivityData()
        {
            ExtendedDataList = new List<ExtendedData>();// Initialize extended data list
        }
        [DataMember]
        public Guid SessionID { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
    }

    [DataContract]
    public class ExtendedData
    {
        [DataMember]
        public string TableType { get; set; }

        [DataMember]
        public string TableTitle { get; set; }

        [DataMember]
        public string ActivityName { get; set; }

        [DataMember]
        public List<string> Tags { get; set; }

        [DataMember]
        public IDictionary<string, List<DataInfo>> TableData  { get; set; }

        /// <summary>
        /// Sets ActivityName to an empty string and Tags to an empty list, but leaves TableData
        /// null.
        /// </summary>
        public ExtendedData()
        {
            ActivityName = string.Empty;
            Tags = new List<string>();
            
        }
    }



    [DataContract]
    public class DataInfo
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        /// <summary>
        /// Typed as object, so DataInfoComparer goes through Convert before it compares values.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
        [DataMember]
        public string Type { get; set; }
    }

    public class DataInfoComparer : IEqualityComparer<DataInfo>
    {
        /// <summary>
        /// The case-insensitive switch runs only when both Type strings are exactly equal. For
        /// example, with both typed "double" and a decimal-point culture, "2.50" and 2.5 match as
        /// 2.5, though their strings differ.
        /// </summary>
        public bool Equals(DataInfo x, DataInfo y)
        {
            // Types that differ, or match but are not string, double or float, reach the final
            // name-and-string check.
            if (x.Type == y.Type)
                switch (x.Type.ToLower())
                {
                    case "string":
                        {
                            return (x.Name == y.Name && Convert.ToString(x.Value) == Convert.ToString(y.Value));
                        }

                    case "double":
                    case "float":
                        {
                            return (x.Name == y.Name && Convert.ToDouble(x.Value) == Convert.ToDouble(y.Value));
                        }
                }

            return (x.Name == y.Name && Convert.ToString(x.Value) == Convert.ToString(y.Value));
        }

        /// <summary>
        /// Hashes only Name. This agrees with Equals because every match needs equal names, so
        /// entries that differ only in value share a hash.
        /// </summary>
        public int GetHashCode(DataInfo obj)
        {
            return obj.Name.GetHashCode();
        }
    }
}
