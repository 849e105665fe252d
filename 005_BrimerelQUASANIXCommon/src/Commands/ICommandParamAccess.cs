/*
 * Contract for a component bound to one destination. It reports whether a command item has dynamic
 * parameters and fetches them, delivering them through ParamsReady instead of returning them.
 */
using System;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.Commands
{
    public interface ICommandParamAccess
    {
        CommandDestination Dest { get; }

        event Action<CmdItem, List<CmdItemParam>> ParamsReady;

        bool HasDynamicParams( CmdItem cmdItem );

        void GetParams( CmdItem cmdItem );
    } // ICommandParamAccess

} // Brimerel.QUASANIX.Common.Commands
