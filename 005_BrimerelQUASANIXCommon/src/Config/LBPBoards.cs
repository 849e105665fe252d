
/*
 * Board types with explicit values 20 and 40. No member has value 0.
 */
namespace Brimerel.QUASANIX.Common.Config
{
    public enum LBPBoards
    {
        LBP = 20,
        LBPA = 40
    }
}
