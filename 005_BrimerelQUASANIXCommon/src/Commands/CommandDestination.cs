/*
 * Marked [Flags]. Gateshead (3) equals MS | Ursa (1 | 2), so bit tests treat it as both bits.
 */
using System;

namespace Brimerel.QUASANIX.Common.Commands
{
    [Flags]
    public enum CommandDestination
    {
        MS = 1,
        Ursa = 2,
        Gateshead = 3,
        DS = 4
    } // CommandDestination

} // Brimerel.QUASANIX.Common.Commands
