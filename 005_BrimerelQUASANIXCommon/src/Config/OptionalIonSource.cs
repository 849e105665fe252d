/*
 * Optional ion source kinds with explicit values; None is 0 and the default.
 */
namespace Brimerel.QUASANIX.Common.Config
{
    public enum OptionalIonSource
    {
        None = 0,
        InternalCalibration = 1,
        ETD = 2
    }
}
