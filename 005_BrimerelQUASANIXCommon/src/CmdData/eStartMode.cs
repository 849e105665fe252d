/*
 * Run start modes with explicit values 0 to 4, where 0 is Immediate.
 */
namespace Brimerel.QUASANIX.Common.CmdData
{
    public enum eStartMode
    {
        Immediate = 0,
        ContactClosure = 1,
        DivertValve = 2,
        SoftContactClosure = 3,
        ComboCC = 4
    } // eStartMode
} // Brimerel.QUASANIX.Common.CmdData
