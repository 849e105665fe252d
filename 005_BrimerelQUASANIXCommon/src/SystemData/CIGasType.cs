/*
 * CI gas choices. Each Description attribute gives display text, e.g. CarbonDioxide shows as
 * "Carbon Dioxide". None is 0.
 */
using System.ComponentModel;

namespace Brimerel.QUASANIX.Common.SystemData
{
    public enum CIGasType
    {
        [Description("None")]
        None = 0,
        [Description("Methane")]
        Methane,
        [Description("Ammonia")]
        Ammonia,
        [Description("Isobutane")]
        Isobutane,
        [Description("Carbon Dioxide")]
        CarbonDioxide,
        [Description("Nitrogen")]
        Nitrogen,
        [Description("Other")]
        Other
    }
}
