/*
 * API event kinds numbered 1 to 9. Because the enum has [DataContract], only members marked
 * [EnumMember] serialize, which is why each one carries that mark.
 */
using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.CmdData
{
    [Serializable]
    [DataContract]
    public enum eApiEvent
    {
        /// <summary>
        /// No member has value 0, so default(eApiEvent) names no member.
        /// </summary>
        [EnumMember]
        SetRepeatingScan = 1,
        [EnumMember]
        SetCustomScan = 2,
        [EnumMember]
        CancelRepeatingScan = 3,
        [EnumMember]
        CancelCustomScan = 4,
        [EnumMember]
        CancelAllScans = 5,
        [EnumMember]
        ContactClosure = 6,
        [EnumMember]
        Initialize = 7,
        [EnumMember]
        Uninitialize = 8,
        [EnumMember]
        AnalogInput = 9
    } // eApiEvent
} // Brimerel.QUASANIX.Common.CmdData
