using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    /// <summary>
    /// Only one of the three value members is expected to be set. Nothing here enforces that, and
    /// which one is used depends on the property's type. Unlike its neighbors, this class is not
    /// marked Serializable.
    /// </summary>
    [DataContract]
    public class CMSetPropertyCmdData : QUASANIXCommandData
    {
        /// <summary>
        /// Gets or sets the long value.
        /// </summary>
        /// <value>
        /// The long value.
        /// </value>
        [DataMember]
        public long? LongValue { get; set; }

        /// <summary>
        /// Gets or sets the double value.
        /// </summary>
        /// <value>
        /// The double value.
        /// </value>
        [DataMember]
        public double? DoubleValue { get; set; }

        /// <summary>
        /// Gets or sets the string value.
        /// </summary>
        /// <value>
        /// The string value.
        /// </value>
        [DataMember]
        public string StringValue { get; set; }

        /// <summary>
        /// Gets or sets the CMID.
        /// </summary>
        /// <value>
        /// Property ID to set
        /// </value>
        [DataMember]        
        public int CMID { get; set; }        
    }
}
