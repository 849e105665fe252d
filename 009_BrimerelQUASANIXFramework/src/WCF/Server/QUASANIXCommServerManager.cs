/*
 * Routes traffic between clients and the rest of the framework through one process-wide instance.
 * Client commands enter through SendCommand, pass the access and session check, and go to the
 * from-client queue. Events arrive through OnEvent, which Initialize subscribes to every event,
 * and go to the to-client queue. When that queue raises PostProcessMessage, the event is handed to
 * each registered QUASANIXCommServer. Subclasses take over single steps through OnEventInternal,
 * PostProcessMessageInternal and ThrowIfNoAccessOrSession. A true return from either hook means
 * the event was handled and skips the default path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.Exceptions;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.MessageQueue;

namespace Brimerel.QUASANIX.Framework.WCF.Server
{
    /// <summary>
    /// Singleton hub between the event service, the to-client and from-client queues, and the
    /// connected QUASANIXCommServer instances. Every public operation except Dispose and
    /// DisconnectAllServices requires Initialize first.
    /// </summary>
    internal class QUASANIXCommServerManager : IEventListener, IDisposable
    {
        protected static QUASANIXCommServerManager _instance;
        public static QUASANIXCommServerManager Instance
        {
            get
            {
                return _instance;
            }
        }


        #region Constructor/Destructor
        /// <summary>
        /// The constructor runs before _instance is assigned, so the first call succeeds. A second
        /// call throws from the constructor and leaves the first instance in place.
        /// </summary>
        public static void CreateInstance<T>() where T : QUASANIXCommServerManager, new()
        {
            _instance = new T();
        }

        /// <summary>
        /// The list is locked on itself wherever it is changed or copied for delivery. Subclasses
        /// read it the same way.
        /// </summary>
        protected List<QUASANIXCommServer> _services = new List<QUASANIXCommServer>();

        bool IsInitialized
        {
            get;
            set;
        } = false;

        public QUASANIXCommServerManager()
        {
            if (Instance != null)
            {
                throw new QUASANIXFrameworkException("Multiple QUASANIXCommServerManager objects created");
            }
        }
        #endregion

        #region Initialization
        internal ClientType ClientType { get; private set; }

        /// <summary>
        /// All arguments are checked before any field is set, so a throw leaves the manager
        /// unchanged and still uninitialized.
        /// </summary>
        public void Initialize(ClientType clientType, IEventService eventService, IMessageQueue<EventData> toClientMessageQueue, IMessageQueue<CommandData> fromClientMessageQueue)
        {
            if (eventService == null)
            {
                throw new ArgumentNullException(nameof(eventService));
            }
            if (toClientMessageQueue == null)
            {
                throw new ArgumentNullException(nameof(toClientMessageQueue));
            }
            if (fromClientMessageQueue == null)
            {
                throw new ArgumentNullException(nameof(fromClientMessageQueue));
            }

            this.ClientType = clientType;
            this._eventService = eventService;
            this._toClientMessageQueue = toClientMessageQueue;
            this._fromClientMessageQueue = fromClientMessageQueue;

            _toClientMessageQueue.PostProcessMessage += PostProcessMessage;
            _eventService.SubscribeAll(this);

            IsInitialized = true;
        }
        #endregion Initialization

        #region Services Info
        public void AddService(QUASANIXCommServer service)
        {
            ThrowIfNotInitialized();
            lock (_services)
            {
                // The Contains check keeps a service from being listed twice and so receiving each
                // event twice.
                if (!_services.Contains(service))
                {
                    _services.Add(service);
                }
            }
        }

        public void RemoveService(QUASANIXCommServer service)
        {
            ThrowIfNotInitialized();
            lock (_services)
            {
                _services.Remove(service);
            }
        }
        #endregion Services Info

        public void SendCommand(ClientIdentifier clientID, CommandData command)
        {
            ThrowIfNotInitialized();

            // Throwing here keeps a rejected command out of the from-client queue.
            ThrowIfNoAccessOrSession(clientID, command);

            _fromClientMessageQueue.Add(command, null);
        }

        public void OnEvent(EventData eventData)
        {
            ThrowIfNotInitialized();
            // A true return means the subclass took the event, so it is not queued.
            if (OnEventInternal(eventData) == false)
            {
                _toClientMessageQueue.Add(eventData, null);
            }
        }

        protected virtual bool OnEventInternal(EventData eventData)
        {
            return false;
        }


        public void DisconnectAllServices()
        {
            try
            {
                // ToList copies the list, so Disconnect may remove the service while the loop
                // runs. An exception from any Disconnect ends the loop and is discarded.
                _services.ToList().ForEach(o => o.Disconnect());
            }
            catch
            {
            }
        }

        private void PostProcessMessage(MessageType messageType, EventData eventData)
        {
            ThrowIfNotInitialized();
            if (PostProcessMessageInternal(messageType, eventData) == false)
            {
                List<QUASANIXCommServer> services;
                // The copy is taken under the lock, so services are called without holding it and
                // the list can change meanwhile.
                lock (_services)
                {
                    services = _services.ToList();
                }

                services.ForEach(o =>
                {
                    // Each service is wrapped on its own, so a service that throws is logged and
                    // the remaining services still get the event.
                    try
                    {
                        o.OnEvent(eventData);
                    }
                    catch (Exception e)
                    {
                        Log.Logger.LogError("QUASANIXCommManagerOnEventFailed", "Brimerel.QUASANIX.Framework.WCF.Server.QUASANIXCommServerManager", "QUASANIXCommManager:OnEvent Event Handler Threw Exception.", e);
                    }
                });
            }
        }

        protected virtual bool PostProcessMessageInternal(MessageType messageType, EventData eventData)
        {
            return false;
        }

        protected void ThrowIfNotInitialized()
        {
            if (!IsInitialized)
            {
                throw new QUASANIXFrameworkNotInitializedException();
            }
        }


        public void Dispose()
        {
            // Services can only be added after Initialize, so an uninitialized manager has nothing
            // to disconnect and Dispose does nothing.
            if (IsInitialized)
            {
                DisconnectAllServices();
            }
        }

        #region Member Data
        private IEventService _eventService;
        private IMessageQueue<EventData> _toClientMessageQueue;
        private IMessageQueue<CommandData> _fromClientMessageQueue;
        #endregion

        #region Private Methods
        /// <summary>
        /// The base class has no access or session manager. It therefore rejects every command that
        /// needs exclusive access or a session, and subclasses override it with real checks.
        /// </summary>
        protected virtual void ThrowIfNoAccessOrSession(ClientIdentifier clientID, CommandData command)
        {
            if (command.ExclusiveAccessRequired)
            {
                throw new QUASANIXFrameworkException("Exclusive Access Required To Execute Command ( " + command.ToString() + " ).");
            }

            if (command.SessionRequired)
            {
                throw new QUASANIXFrameworkException("Session Required To Execute Command ( " + command.ToString() + " )");
            }
        }

        #endregion
    }
}
