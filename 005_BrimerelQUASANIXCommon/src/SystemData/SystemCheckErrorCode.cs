/*
 * Each code is a single bit, so several can be ORed into one mask.
 */
namespace Brimerel.QUASANIX.Common.SystemData
{
    public enum SystemCheckErrorCode
    {
        SC_MASS_RES_CAL_Q1 = 0x1,
        SC_MASS_RES_CAL_Q3 = 0x2,

        SC_AUTOTUNE_CAL_Q1 = 0x4,
        SC_AUTOTUNE_CAL_Q3 = 0x8,

        SC_FULL_CALIBRATION = 0x10000000
    }
}
