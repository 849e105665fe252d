/*
 * Contract for a command executor bound to one destination. It processes a command item with its
 * parameters, with or without waiting, or cancels one.
 */
using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Common.Config;

namespace Brimerel.QUASANIX.Common.Commands
{
    public interface ICommandProcessor
    {
        CommandDestination Dest { get; }

        /// <summary>
        /// Results arrive through this event, carrying the item, its status, any return values and
        /// a string, rather than through the process methods, which return void.
        /// </summary>
        event Action<CmdItem, CommandStatus, List<CommandReturnValue>, String> CommandComplete;

        void ProcessCommandWithoutWait( CmdItem cmdItem, List<CmdItemParam> param );

        void ProcessCommand( CmdItem cmdItem, List<CmdItemParam> param, CmdData curData);
        
        void Cancel(CmdItem cmdItem, List<CmdItemParam> param);
    } // ICommandProcessor

} // Brimerel.QUASANIX.Common.Commands
