/*
 * Sweep cap states stored in one byte, each with a Description label: 0 to 2 read None, Standard
 * and OptiSpray, while 253 to 255 read Unknown, Error and Unchecked.
 */
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.Gateshead
{
    /// <summary>
    ///     Sweep cap configuration.
    /// </summary>
    public enum SweepCapConf : byte
    {
        [Description("None")]
        SWEEP_CAP_NOT_INSTALLED = 0,

        [Description("Standard")]
        SWEEP_CAP_STANDARD_FULL = 1,

        [Description("OptiSpray")]
        SWEEP_CAP_CF_BLUNT = 2,

        [Description("Unknown")]
        SWEEP_CAP_UNKNOWN = 253,

        [Description("Error")]
        SWEEP_CAP_ERROR = 254,

        [Description("Unchecked")]
        SWEEP_CAP_UNCHECKED = 255
    }
}
