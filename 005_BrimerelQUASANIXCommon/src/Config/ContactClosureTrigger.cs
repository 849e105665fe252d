/*
 * Contact closure edge types; HighToLowEdge is 0 and the default.
 */
namespace Brimerel.QUASANIX.Common.Config
{
    public enum ContactClosureTrigger
    {
        HighToLowEdge = 0,

        LowToHighEdge = 1
    }
}
