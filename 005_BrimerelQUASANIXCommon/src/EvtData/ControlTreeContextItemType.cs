using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    /// <summary>
    /// Defines the context menu item types.
    /// </summary>
    [DataContract]
    public enum ControlTreeContextItemType
    {
        /// <summary>
        /// Item has no selection.
        /// </summary>
        [EnumMember]
        NoSelection,

        /// <summary>
        /// Item is a seperator.
        /// </summary>
        [EnumMember]
        Separator,

        /// <summary>
        /// Item is a String.
        /// </summary>
        [EnumMember]
        String,

        /// <summary>
        /// Item is list.
        /// </summary>
        [EnumMember]
        List,

        /// <summary>
        /// Item is an integer range.
        /// </summary>
        [EnumMember]
        IntRange,

        /// <summary>
        /// Item is a real number range.
        /// </summary>
        [EnumMember]
        FloatRange
    }
}
