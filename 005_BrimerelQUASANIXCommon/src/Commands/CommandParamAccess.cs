/*
 * Answers requests for a command's parameters by publishing a CommandParamEventData for each
 * request. A handler class routes each direct GetCommandParamsCmdData message into GetAllParams on
 * the single shared instance. There the command item is looked up by ID. If a provider registered
 * for its destination reports dynamic parameters, the request is parked under the item ID and the
 * provider is asked, and OnParamsReady later publishes to every parked request. Otherwise cloned
 * static parameters, or an invalid-ID status with no item or parameters, are published at once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Framework;
using Brimerel.QUASANIX.Framework.MEF;

namespace Brimerel.QUASANIX.Common.Commands
{
    public class CommandParamAccess
    {            
        private CommandParamAccess() {}

        public static CommandParamAccess Instance
        {
            get { return _instance; }
        }

        private static CommandParamAccess _instance = new CommandParamAccess();

        /// <summary>
        /// One provider per destination; registering a second provider with the same Dest replaces
        /// the first in this lookup.
        /// </summary>
        private Dictionary<CommandDestination, ICommandParamAccess> _dest = 
            new Dictionary<CommandDestination, ICommandParamAccess>();

        public void Register(ICommandParamAccess cpa)
        {
            _dest[cpa.Dest] = cpa;
            cpa.ParamsReady += OnParamsReady; 
        }

        public void Unregister(ICommandParamAccess cpa)
        {
            cpa.ParamsReady -= OnParamsReady;
            _dest.Remove(cpa.Dest);
        }

        /// <summary>
        /// Requests waiting on a provider, keyed by command item ID; several requests for one item
        /// share one list.
        /// </summary>
        private ConcurrentDictionary<string, List<GetCommandParamsCmdData>> cmdItems =
            new ConcurrentDictionary<string, List<GetCommandParamsCmdData>>();

        public void GetAllParams(GetCommandParamsCmdData cmdData)
        {
            var cmdItemId = cmdData.CmdItemID;
            var cmdItem = CommandsAccessor.GetCmdItem(cmdItemId);
			
            if(cmdItem != null)
            {
                var dest = cmdItem.Dest;
                ICommandParamAccess cpa = null;
                
                // A destination with no registered provider also falls through to the static
                // parameters.
                if (_dest.TryGetValue(dest, out cpa) && cpa.HasDynamicParams(cmdItem))
                {                    
                    var cmdDataList =
                        cmdItems.GetOrAdd(cmdItemId, new List<GetCommandParamsCmdData>());

                    // Parked before asking the provider, so a reply raised synchronously inside
                    // GetParams still finds this request.
                    cmdDataList.Add(cmdData);                        
                    cpa.GetParams(cmdItem);
                }
                else
                {
                    //no dynamic component to params, just fire it back out
                    var staticParams = GetStaticParams(cmdItem);
                    FireParamsReady(cmdItem, staticParams, cmdData, CommandStatus.ParamReady);                        
                }
			}
			else
			{
				FireParamsReady(null, null, cmdData, CommandStatus.InvalidCommandID);
			}
        }

        public List<CmdItemParam> GetStaticParams(CmdItem cmdItem)
        {
            var param = new List<CmdItemParam>();
            cmdItem.Params.ForEach(o => param.Add(o.Clone()));
            return param;
        }

        private void OnParamsReady(CmdItem cmdItem, List<CmdItemParam> param)
        {
            List<GetCommandParamsCmdData> cmdDataList;

            // TryRemove empties the entry, so one reply answers all parked requests at once; for
            // example, two requests for item X give two events, each with its own
            // RequestingCommandID, and a later reply for X with nothing parked publishes nothing.
            if (cmdItems.TryRemove(cmdItem.ID, out cmdDataList))
            {
                cmdDataList.ForEach(o =>
                            FireParamsReady(cmdItem, param, o, CommandStatus.ParamReady));
            }
        }    

        private void FireParamsReady(CmdItem cmdItem, List<CmdItemParam> param, GetCommandParamsCmdData cmdData, CommandStatus status)
        {
            QUASANIXServer.Instance.PublishToEventService(new CommandParamEventData()
            {
                CmdItem = cmdItem,
                Status  = status,
                Param   = param,
                RequestingCommandID = cmdData.CommandID
            });
        }
        
        [PartCreationPolicy(CreationPolicy.Shared)]
        public class CommandParamAccessMsgHandler
        {
            
            [MessageHandlerMethodAttribute(MessageType.Direct, new Type[] { typeof(GetCommandParamsCmdData) })]
            public void GetCommandParams(MessageData<Framework.Common.CommandData> msgData)
            {
                var cmdData = msgData.Data as GetCommandParamsCmdData;

                if (cmdData != null)
                {
                    CommandParamAccess.Instance.GetAllParams(cmdData);
                }
            }
        }

    }
}
