/*
 * FAIMS device types with Description display text. Unknown is 2 rather than 0, so a default value
 * reads as PRO.
 */
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Config
{
    public enum FAIMSTypes
    {
        [Description("PRO")]
        PRO = 0,
        [Description("PRO DUO")]
        PRO_DUO = 1,
        [Description("Unknown")]
        Unknown = 2
    }    // enum FAIMSTypes
}
