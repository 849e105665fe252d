/*
 * Runs a batch of commands one at a time through a singleton. Each command is routed to the
 * ICommandProcessor registered for its destination, and batch-level and per-command status events
 * are published. ProcessCommand claims the _processing flag under lockObj, builds _batchState, and
 * calls Process, which takes the first queued command and starts it. The next command starts only
 * when OnCommandComplete is called with the current CmdItem, or at once when no processor takes
 * the command. Cancel stops further dequeuing and forwards to the running processor. When the
 * queue empties or cancel is set, Process publishes completion, resets state and clears the flag.
 * The nested handler maps incoming command messages onto these entry points.
 */
using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Common.CmdData;
using Brimerel.QUASANIX.Common.Encryption;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Framework;
using Brimerel.QUASANIX.Framework.MEF;
using System.ComponentModel.Composition;
using System.Linq;

namespace Brimerel.QUASANIX.Common.Commands
{
    public class CommandProcessor : BaseCommandProcessor
    {
        /// <summary>
        /// Private, so Instance holds the only instance.
        /// </summary>
        private CommandProcessor() {}

        public static CommandProcessor Instance
        {
            get { return _instance; }
        }

        private static CommandProcessor _instance = new CommandProcessor();

        /// <summary>
        /// The processor handling the current command. It is null when nothing is running or when
        /// no processor matched.
        /// </summary>
        private ICommandProcessor _currentCP = null;
        /// <summary>
        /// Pending commands. After ProcessCommand assigns the caller's list here, Process removes
        /// items from its front, so that list is consumed in place.
        /// </summary>
        private List<CmdData> _cmdData = new List<CmdData>();
        private CommandType _commandType = CommandType.General;

        /// <summary>
        /// Set by Cancel and checked before each dequeue, so a running command is not cut short
        /// here and the batch ends at the next Process call.
        /// </summary>
        private bool _cancel = false;
        /// <summary>
        /// Only read or written under lockObj. It is true from ProcessCommand until Process
        /// publishes BatchComplete, so a second batch started in between throws.
        /// </summary>
        private bool _processing = false;

        private CmdItem _curCmdItem = null;
        private CmdData _curCmdData = null;
        private List<CmdItemParam> _curParam = new List<CmdItemParam>();

        /// <summary>
        /// Guards only _processing; the other fields are used without locking.
        /// </summary>
        private object lockObj = new object();

        private Guid _batchInstanceID;

        /// <summary>
        /// Status of every command in the batch. It is republished as a DeepCopy() result after
        /// each change.
        /// </summary>
        private BatchCommandsEventData _batchState = null;

        public void ProcessCommand(Guid batchInstanceID, Guid reportID, List<CmdData> cmdData, CommandType commandType)
        {
            lock (lockObj)
            {
                // Checking and setting inside one lock means two callers cannot both start a
                // batch.
                if (_processing)
                    throw new CommandException(
                        CommandException.CmdError.PreviousCmdInProgress,
                        "Previous Cmd is in progress");
                else
                    _processing = true;
            }

            _batchInstanceID = batchInstanceID;
            _commandType = commandType;

            try
            {
                // Builds _batchState from all commands and publishes its first copy before the
                // BatchStarted event.
                CreateBatchData(batchInstanceID, reportID, cmdData, commandType);
            }
            catch
            {
                // A batch with an unknown command never starts, so it must not hold the flag.
                lock (lockObj)
                {
                    _processing = false;
                }
                throw;
            }

            QUASANIXServer.Instance.PublishToEventService(new CommandEventData()
            {
                BatchInstanceID = _batchInstanceID,
                Status = CommandStatus.BatchStarted,
                ClientID = QUASANIXServer.Instance.AccessManager.AccessOwner,
                CmdType = _commandType
            });
            
            // _processing stays set until the batch completes; _cmdData is assigned after Init
            // because Init resets it to an empty list.
            Init();
            _cmdData = cmdData;
            // Starts the first command. Later commands are started from OnCommandComplete, so this
            // call may return before the batch ends.
            Process();      
        }

        public void Cancel()
        {
            // Not locked; it takes effect at the next Process call.
            _cancel = true;

            if (_currentCP != null)
            {
                // Passes the current item and its parameters so the running processor can stop
                // that command.
                _currentCP.Cancel(_curCmdItem, _curParam);                
            }
        }
       
        protected override void OnCommandComplete(CmdItem cmdItem, CommandStatus status, List<CommandReturnValue> values, string rawValue)
        {
            // Compares with ==. A completion for any item other than the current one neither
            // updates state nor advances the batch.
            if (_curCmdItem == cmdItem)
            {
                UpdateBatchData(_curCmdData.CmdDataID, status, values);

                QUASANIXServer.Instance.PublishToEventService(new CommandCompleteEventData()
                {
                    BatchInstanceID = _batchInstanceID,
                    CmdDataID = _curCmdData.CmdDataID,
                    CmdItem = _curCmdItem,
                    Status = status,
                    ClientID = QUASANIXServer.Instance.AccessManager.AccessOwner,
                    Values = values,
                    CmdType = _commandType,
                    RawValue = rawValue
                });

                // Each completion starts the next command or, if none remain, finishes the batch.
                Process();
            }
        }

        /// <summary>
        /// Leaves _curCmdData and _batchState as they are; Process clears _processing separately.
        /// </summary>
        private void Init()
        {
            _currentCP = null;
            _cancel = false;
            _cmdData = new List<CmdData>();
            _curCmdItem = null;
            _curParam = new List<CmdItemParam>();
        }

        private void Process()
        {
            if (!_cancel && _cmdData.Count > 0)
            {
                // Remove deletes the first element equal to the head, which is the head itself.
                _curCmdData = _cmdData[0];               
                _cmdData.Remove(_curCmdData);

                _curCmdItem = GetCmdItem(_curCmdData.ID);
                _curParam = GetCmdItemParam(_curCmdItem, _curCmdData.Params);

                // The batch state is marked Started before the per-command Started event is
                // published.
                UpdateBatchData(_curCmdData.CmdDataID, CommandStatus.Started);

                QUASANIXServer.Instance.PublishToEventService(new CommandEventData()
                {
                    BatchInstanceID = _batchInstanceID,
                    CmdDataID = _curCmdData.CmdDataID,
                    CmdItem = _curCmdItem,
                    Status = CommandStatus.Started,
                    ClientID = QUASANIXServer.Instance.AccessManager.AccessOwner,
                    CmdType = _commandType
                });
                
                // Gets back the processor that took the command. It is null when dev mode is
                // required but off, or when nothing is registered for cmdItem.Dest.
                _currentCP = ProcessCommand(_curCmdItem, _curParam, _curCmdData);

                // With no processor, the command is reported Failed and completion is simulated so
                // the batch moves on. That call re-enters Process, so three unmatched commands in
                // a row nest three levels deep.
                if (_currentCP == null)
                {
                    UpdateBatchData(_curCmdData.CmdDataID, CommandStatus.Failed);

                    QUASANIXServer.Instance.PublishToEventService(new CommandEventData()
                    {
                        BatchInstanceID = _batchInstanceID,
                        CmdDataID = _curCmdData.CmdDataID,
                        CmdItem = _curCmdItem,
                        Status = CommandStatus.Failed,
                        ClientID = QUASANIXServer.Instance.AccessManager.AccessOwner,
                        CmdType = _commandType
                    });

                    // Records Failed a second time, now with an empty value list, and publishes a
                    // CommandCompleteEventData.
                    OnCommandComplete(_curCmdItem, CommandStatus.Failed, new List<CommandReturnValue>(), string.Empty);
                }
            }
            else
            {
                // Reached when the queue is empty or Cancel was called, so a cancelled batch is
                // also reported as BatchComplete.
                _batchState.Status = CommandStatus.BatchComplete;
                QUASANIXServer.Instance.PublishToEventService(_batchState.DeepCopy());

                QUASANIXServer.Instance.PublishToEventService(new CommandEventData()
                {
                    BatchInstanceID = _batchInstanceID,
                    Status = CommandStatus.BatchComplete,
                    ClientID = QUASANIXServer.Instance.AccessManager.AccessOwner,        
                    CmdType = _commandType
                });
       
                Init();
                // Cleared after Init, so a new batch cannot start while state is still being
                // reset.
                lock (lockObj)
                {
                    _processing = false;
                }
            }            
        }
        
        protected ICommandProcessor ProcessCommand(CmdItem cmdItem, List<CmdItemParam> param, CmdData curData)
        {
            // Commands flagged DevModeReqd are refused outside development mode, and Process then
            // reports them as Failed.
            if (cmdItem.DevModeReqd && !DevelopmentConfig.DevMode)
                return null;

            var dest = cmdItem.Dest;
            ICommandProcessor cp = null;
            // An unknown destination leaves cp null.
            if (Dest.TryGetValue(dest, out cp))
            {
                cp.ProcessCommand(cmdItem, param, curData);
            }

            return cp;
        }

        private void CreateBatchData(Guid batchInstanceID, Guid reportID, List<CmdData> cmdData, CommandType commandType)
        {
            _batchState = new BatchCommandsEventData()
            {
                BatchInstanceID = batchInstanceID,
                ReportID = reportID,
                CommandType = commandType,
                Status = CommandStatus.BatchStarted
            };

            // Adds one entry per command, with its IDs and CmdItem, in the order given.
            cmdData.ForEach(o =>
            {
                _batchState.Commands.Add(new BatchCommandData()
                {
                    CmdDataID = o.CmdDataID,
                    DDIFullyQualifiedID = o.DDIFullyQualifiedID,
                    CmdItem = GetCmdItem(o.ID)
                });
            });

            QUASANIXServer.Instance.PublishToEventService(_batchState.DeepCopy());
        }

        private void UpdateBatchData(Guid cmdDataID, CommandStatus status, List<CommandReturnValue> returnValues = null)
        {
            // First throws if no entry matches. If two commands share a CmdDataID, only the first
            // entry is ever updated.
            var item = _batchState.Commands.First(o => o.CmdDataID == cmdDataID);
            item.Status = status;
            // With the default null, a status update clears any return values recorded earlier.
            item.ReturnValues = returnValues;

            QUASANIXServer.Instance.PublishToEventService(_batchState.DeepCopy());
        }
              
        /// <summary>
        /// MEF shared creation policy: the container keeps one handler instance.
        /// </summary>
        [PartCreationPolicy(CreationPolicy.Shared)]
        public class CommandParamAccessMsgHandler
        {

            [MessageHandlerMethodAttribute(MessageType.Direct, new Type[] { typeof(RunCommandsWithWaitCmdData) })]
            public void RunCommandsWithWait(MessageData<Framework.Common.CommandData> msgData)
            {
                var cmdData = msgData.Data as RunCommandsWithWaitCmdData;
                CommandProcessor.Instance.ProcessCommand(cmdData.BatchInstanceID, cmdData.ReportID, cmdData.CmdData, cmdData.CmdType);
            }

            [MessageHandlerMethodAttribute(MessageType.Direct, new Type[] { typeof(CancelCommandsWithWaitCmdData) })]
            public void CancelRunCommandsWithWait(MessageData<Framework.Common.CommandData> msgData)
            {
                var cmdData = msgData.Data as CancelCommandsWithWaitCmdData;
                // Cancels the singleton's current batch.
                CommandProcessor.Instance.Cancel();
            }

            [MessageHandlerMethodAttribute(MessageType.Direct, new Type[] { typeof(RunCommandWithoutWaitCmdData) })]
            public void RunCommandWithoutWait(MessageData<Framework.Common.CommandData> msgData)
            {
                var cmdData = msgData.Data as RunCommandWithoutWaitCmdData;
                CommandProcessor.Instance.ProcessCommandWithoutWait(cmdData.CmdData);
            }

            [MessageHandlerMethodAttribute(MessageType.Direct, new Type[] { typeof(GetCommandItemsCmdData) })]
            public void GetCommandItems(MessageData<Framework.Common.CommandData> msgData)
            {
                var getCmdItems= msgData.Data as GetCommandItemsCmdData;                
                // Carries the requesting command's ID so the sender can match this reply.
                var ed = new GetCommandItemsEventData();
                ed.RequestingCommandID = getCmdItems.CommandID;
                ed.CommandItems.AddRange(CommandsAccessor.GetCmdItemsInfo());
                QUASANIXServer.Instance.PublishToEventService(ed);                
            }
        }
    }
}
