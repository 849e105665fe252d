/*
 * Serves one connected client: it queues events the client has subscribed to and delivers them on
 * a dedicated background thread. Connect registers with the comm server manager, creates the
 * client id and starts the thread. OnEvent enqueues each event whose exact runtime type is
 * subscribed. ProcessQueue takes events one at a time and lets ProcessDataInternal handle each,
 * falling back to CallOnEvent. The base class reports no callback and its hooks do nothing, so
 * subclasses provide the delivery. Disconnect sets the stop flag, discards pending events and
 * cancels the wait so the thread can exit.
 */
using Brimerel.QUASANIX.Framework.Common;
using System.Collections.Generic;
using System;
using System.Collections.Concurrent;
using Brimerel.QUASANIX.Framework.WCF;
using System.Threading;
using Brimerel.QUASANIX.Framework.Log;

namespace Brimerel.QUASANIX.Framework.WCF.Server
{
    public class QUASANIXCommServer : ITNGComm
    {
        protected BlockingCollection<EventData> _collection = new BlockingCollection<EventData>(new ConcurrentQueue<EventData>());
        /// <summary>
        /// Matched against the event's exact runtime type, so subclasses of a subscribed type are
        /// not delivered unless subscribed themselves.
        /// </summary>
        private HashSet<Type> _types = new HashSet<Type>();
        protected ClientIdentifier _clientID = null;
        protected CancellationTokenSource _cancellationToken = new CancellationTokenSource();
        protected bool _stopRequested = false;
        private Thread _thread =  null;

        protected virtual bool HasCallback => false;

        internal void OnEvent(EventData eventData)
        {
            if (HasCallback && eventData != null && _types.Contains(eventData.GetType()) && !_stopRequested)
            {
                try
                {
                    // The event is stamped with the manager's client type, not with the client
                    // type given to Connect.
                    eventData.SourceClientType = GetClientType();
                    _collection.Add(eventData, _cancellationToken.Token);
                }
                catch (OperationCanceledException) { }
            }
        }

        public virtual ClientIdentifier Connect(ClientType clientType)
        {
            QUASANIXCommServerManager.Instance.AddService(this);

            _clientID = new ClientIdentifier(clientType);

            _thread = new Thread(new ThreadStart(ProcessQueue));
            _thread.Name = "QUASANIXCommServer_" + clientType.ToString();
            _thread.IsBackground = true;
            _thread.Start();
            return _clientID;
        }

        public void Disconnect()
        {
            _stopRequested = true;
            // Swapping in a fresh collection drops any events not yet delivered. The worker
            // thread, still waiting on the old collection, is released by the cancellation on the
            // next line.
            _collection = new BlockingCollection<EventData>(new ConcurrentQueue<EventData>());
            // Cancellation makes TryTake throw OperationCanceledException. ProcessQueue catches
            // it, finds _stopRequested already true because it is set first, and ends the thread.
            _cancellationToken.Cancel();

            QUASANIXCommServerManager.Instance.RemoveService(this);

            CleanupAfterDisconnect();
        }

        public ClientType GetClientType()
        {
            return QUASANIXCommServerManager.Instance.ClientType;
        }

        public bool IsAlive()
        {
            return true;
        }

        public void Subscribe(List<DataType> dataTypes)
        {
            dataTypes.ForEach(o =>
            {
                // A DataType whose name cannot be resolved gives a null Type and is skipped
                // without error.
                if (o.Type != null)
                {
                    _types.Add(o.Type);
                }
            });
        }

        public void Unsubscribe(List<DataType> dataTypes)
        {
            dataTypes.ForEach(o =>
            {
                if (o.Type != null)
                {
                    _types.Remove(o.Type);
                }
            });
        }

        public void SendCommand(CommandData command)
        {
            // Stamps the command with this connection's id before forwarding, overwriting any id
            // the sender set.
            command.ClientID = _clientID;
            QUASANIXCommServerManager.Instance.SendCommand(_clientID, command); 
        }

        private void ProcessQueue()
        {
            EventData eventData = null;

            while (true)
            {
                try
                {
                    // A timeout of -1 waits without limit, and nothing ever completes the
                    // collection. In practice this loop ends only through cancellation.
                    while (_collection.TryTake(out eventData, -1, _cancellationToken.Token))
                    {
                        ProcessData(eventData);
                    }
                }
                catch (OperationCanceledException) { }

                if (_stopRequested) { break; }
            }
        }

        private void ProcessData(EventData data)
        {
            if (data != null && HasCallback && !_stopRequested)
            {
                // A subclass returns true from ProcessDataInternal to consume the event itself,
                // which skips CallOnEvent. A callback exception is logged and swallowed so the
                // worker thread keeps running.
                if (!ProcessDataInternal(data))
                {
                    try
                    {
                        CallOnEvent(data);
                    }
                    catch (Exception e)
                    {
                        Log.Logger.LogError("QUASANIXCommServerOnEventFailed", "Brimerel.QUASANIX.Framework.WCF.Server.QUASANIXCommServer.ProcessData", "Callback.OnEvent Failed For EventData Type = {0}", e, data.GetType().Name);
                    }
                }
            }
        }

        protected virtual void CallOnEvent(EventData data)
        {
        }

        protected virtual bool ProcessDataInternal(EventData data)
        {
            return false;
        }

        protected void CommunicationFaulted(object sender, EventArgs e)
        {
            // Disconnect runs before logging. The null-conditional handles a fault that arrives
            // before Connect has created _clientID.
            Disconnect();
            Logger.LogInformation("QUASANIXCommCommunicationFaulted", "Brimerel.QUASANIX.Framework.WCF.Server.QUASANIXCommServer", "QUASANIXComm:CommunicationFaulted(): ClientType: {0}", _clientID?.ClientType);
        }
        protected virtual void CleanupAfterDisconnect()
        {
        }
    }
}
