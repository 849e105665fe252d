/*
 * Comparison kinds. Unknown is 0, so an unset value reads as Unknown, and the others number 1 to 4
 * in order.
 */
namespace Brimerel.QUASANIX.Common
{
    public enum ComparisonType
    {
        Unknown = 0,
        IntensityGreaterThan,
        IntensityLessThan,
        ChargeRange,
        MZRange

    } // enum ComparisonType
}
