/*
 * Shared numeric limits. As const values they are copied into each calling assembly when it is
 * compiled.
 */
namespace Brimerel.QUASANIX.Common
{
    public static class CONSTANTS
    {
        public const double MAX_1e20 = 100000000000000000000.0;
        public const double MAX_TableSizeForSummary = 100000.0;

        public const double MAX_VAP_T_OptiMaxPlus = 550;
        public const double MAX_VAP_T_NonOptiMaxPlus = 550;
    }
}
