using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.Log;
using Brimerel.QUASANIX.Common.EvtData;

namespace Brimerel.QUASANIX.Common.Commands
{
    /// <summary>
    /// Holds at most one processor per CommandDestination and routes each command by its item's
    /// Dest.
    /// </summary>
    public class BaseCommandProcessor
    {
        protected Dictionary<CommandDestination, ICommandProcessor> Dest = new Dictionary<CommandDestination, ICommandProcessor>();

        // This class can't be instantiated by client code
        protected BaseCommandProcessor() { }

        /// <summary>
        /// Register ICommandProcessor instance
        /// </summary>
        /// <param name="cpa"></param>
        public void Register(ICommandProcessor cpa)
        {
            // Subscribes before replacing. A processor replaced for the same destination stays
            // subscribed, and registering one instance twice runs OnCommandComplete twice per
            // completion.
            cpa.CommandComplete += OnCommandComplete;
            // Replaces any entry already registered for the same destination
            Dest[cpa.Dest] = cpa;
        }

        /// <summary>
        /// Unregister event handler and remove it from the processor tree if present
        /// This does nothing if the requested command processor is not even registered
        /// </summary>
        /// <param name="cpa"></param>
        public void Unregister(ICommandProcessor cpa)
        {
            cpa.CommandComplete -= OnCommandComplete;
            // Removal is by destination, so whatever processor is registered for cpa.Dest is
            // removed, even another instance.
            Dest.Remove(cpa.Dest); // Removes only if it exists
        }

        /// <summary>
        /// Override this method to handle received events
        /// In this class, events are ignored
        /// </summary>
        /// <param name="cmdItem"></param>
        /// <param name="status"></param>
        /// <param name="values"></param>
        /// <param name="rawValue"></param>
        protected virtual void OnCommandComplete(CmdItem cmdItem, CommandStatus status, List<CommandReturnValue> values, string rawValue)
        {
        }

        /// <summary>
        /// Route command to the command processor registered for its destination
        /// </summary>
        /// <param name="cmdData"></param>
        public void ProcessCommandWithoutWait(CmdData cmdData)
        {
            // An unknown ID throws CommandException with InvalidCmdItemID before anything is
            // dispatched.
            CmdItem cmd = GetCmdItem(cmdData.ID);

            // Parameters are passed as given; the command's own parameter definitions are not
            // consulted here.
            List<CmdItemParam> Params = GetCmdItemParam(cmdData.Params);
            // Nothing happens and no error is raised when no processor is registered for the
            // command's destination.
            ProcessCommandWithoutWait(cmd, Params);
        }

        protected CmdItem GetCmdItem(string cmdItemID)
        {
            CmdItem cmd = CommandsAccessor.GetCmdItem(cmdItemID);
            if (cmd == null)
            {
                throw new CommandException(CommandException.CmdError.InvalidCmdItemID, "Invalid Cmd item ID = " + cmdItemID);
            }

            return cmd;
        }

        /// <summary>
        /// A null dictionary yields an empty list.
        /// </summary>
        protected List<CmdItemParam> GetCmdItemParam(Dictionary<string, string> param)
        {
            var paramList = new List<CmdItemParam>();
            if (param != null)
            {
                foreach (var p in param)
                {
                    var cmdParam = new CmdItemParam { VarName = p.Key, Value = p.Value };
                    paramList.Add(cmdParam);
                }
            }

            return paramList;
        }

        /// <summary>
        /// Builds the parameter list, starting from the command's own parameter definitions where present.
        /// </summary>
        /// <param name="cmd">Command loaded from XML passed into handler.</param>
        /// <param name="param"></param>
        protected List<CmdItemParam> GetCmdItemParam(CmdItem cmd, Dictionary<string, string> param)
        {
            var listParam = new List<CmdItemParam>();
            if (param != null)
            {
                foreach (var p in param)
                {
                    // Setting the command with default parameters that we may somehow 
                    //  override with Dictionary<string, string>
                    CmdItemParam cmdParam = (from c in cmd.Params where c.VarName == p.Key select c).FirstOrDefault();

                    if (cmdParam == null)
                    {
                        listParam.Add(new CmdItemParam { VarName = p.Key, Value = p.Value });
                    }
                    else
                    {
                        // The value is set on the result of Clone rather than on the definition
                        // held in cmd.Params.
                        CmdItemParam cmdItemParam = cmdParam.Clone();
                        cmdItemParam.Value = p.Value;
                        listParam.Add(cmdItemParam);
                    }
                }
            }

            return listParam;
        }

        /// <summary>
        /// Dispatches the command to the registered command processor, if any, and returns that processor.
        /// </summary>
        /// <param name="cmdItem"></param>
        /// <param name="param"></param>
        private ICommandProcessor ProcessCommandWithoutWait(CmdItem cmdItem, List<CmdItemParam> param)
        {
            // Determine problem domain and dispatch
            CommandDestination dest = cmdItem.Dest;
            ICommandProcessor cpa = null;
            // Returns null when no processor is registered for the destination.
            if (Dest.TryGetValue(dest, out cpa))
            {
                cpa.ProcessCommandWithoutWait(cmdItem, param);
            }

            return cpa;
        }
    }

    /// <summary>
    /// Exceptions specific to commanding operations
    /// </summary>
    public class CommandException : Exception
    {
        public enum CmdError
        {
            PreviousCmdInProgress,
            InvalidCmdItemID
        }

        public CmdError Error { get; set; }

        public CommandException(CmdError error, string message)
            : base(message)
        {
            Error = error;
        }
    }
}
