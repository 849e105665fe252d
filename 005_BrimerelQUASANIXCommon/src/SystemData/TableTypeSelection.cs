/*
 * Three table sources, numbered 0 to 2 in declaration order.
 */
namespace Brimerel.QUASANIX.Common.SystemData
{
    public enum TableTypeSelection
    {
        UseFromTune,
        Static,
        TimeDependent
    }
}
