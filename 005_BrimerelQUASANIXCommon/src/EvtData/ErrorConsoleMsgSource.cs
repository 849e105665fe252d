/*
 * Tags the source of an error console message, numbered from 0.
 */
namespace Brimerel.QUASANIX.Common.EvtData
{
    public enum ErrorConsoleMsgSource
    {
        DS,
        PPC,
        FT,
        PS,
        FT2,
        FAIMS,
        GH,
        LNX,
        OptiS,
    }
}
