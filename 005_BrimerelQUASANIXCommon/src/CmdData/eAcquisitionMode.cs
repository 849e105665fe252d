/*
 * Acquisition modes with explicit values 0 to 4, so stored or sent integers keep their meaning.
 */
namespace Brimerel.QUASANIX.Common.CmdData
{
    public enum eAcquisitionMode
    {
        Continuously = 0,
        Scans = 1,
        Minutes = 2,
        Method = 3,
        CVScan = 4
    } // eAcquisitionMode
} // Brimerel.QUASANIX.Common.CmdData
