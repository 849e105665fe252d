/*
 * Adds instrument state to the communication hub: a data store, an access manager, a session
 * manager and a spectrum cache, with query methods that forward to them. Spectra take a two-step
 * route. OnEventInternal caches the full scan and sends only its scan number through the normal
 * OnEvent path and to-client queue. When the queue raises PostProcessMessage for that scan number,
 * ProcessSpectrum takes the scan back out of the cache and pushes it to each instrument server.
 * The access and session check replaces the base class's blanket rejection with real ownership and
 * session tests.
 */
using System;
using System.Linq;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.DataStore;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.Exceptions;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.MessageQueue;
using Brimerel.QUASANIX.Framework.SessionAccess;
using Brimerel.QUASANIX.Framework.Spectrum;

namespace Brimerel.QUASANIX.Framework.WCF.Server
{
    internal class QUASANIXInstCommServerManager : QUASANIXCommServerManager
    {
        #region Constructor/Destructor
        public QUASANIXInstCommServerManager()
        {
        }
        #endregion

        #region Initialization
        public void Initialize(IEventService eventService, IDataStore dataStore, IAccessManager accessManager, ISessionManager sessionManager, IMessageQueue<EventData> toClientMessageQueue, IMessageQueue<CommandData> fromClientMessageQueue, ISpectrumDataCache spectrumDataCache)
        {
            if (eventService == null)
            {
                throw new ArgumentNullException(nameof(eventService));
            }
            if (dataStore == null)
            {
                throw new ArgumentNullException(nameof(dataStore));
            }
            if (accessManager == null)
            {
                throw new ArgumentNullException(nameof(accessManager));
            }
            if (sessionManager == null)
            {
                throw new ArgumentNullException(nameof(sessionManager));
            }
            if (toClientMessageQueue == null)
            {
                throw new ArgumentNullException(nameof(toClientMessageQueue));
            }
            if (fromClientMessageQueue == null)
            {
                throw new ArgumentNullException(nameof(fromClientMessageQueue));
            }
            if (spectrumDataCache == null)
            {
                throw new ArgumentNullException(nameof(spectrumDataCache));
            }

            _dataStore = dataStore;
            _accessManager = accessManager;
            _sessionManager = sessionManager;
            _spectrumDataCache = spectrumDataCache;

            // The fields are stored before the base Initialize subscribes to events, because
            // OnEventInternal needs _spectrumDataCache as soon as events flow. This manager passes
            // null as the client type.
            Initialize(null, eventService, toClientMessageQueue, fromClientMessageQueue);

        }
        #endregion Initialization

        /// <summary>
        /// This hides the base Instance. The cast throws if the singleton was created as a type
        /// that is not this class, and it yields null before any instance exists.
        /// </summary>
        public static new QUASANIXInstCommServerManager Instance
        {
            get
            {
                return (QUASANIXInstCommServerManager)_instance;
            }
        }
        #region Query Info

        #region Member Property Proxies
        /// <summary>
        /// Every query checks initialization first, because these managers stay null until
        /// Initialize has run.
        /// </summary>
        public EventData GetDataStoreData(Type type)
        {
            ThrowIfNotInitialized();
            return _dataStore[type];
        }
        #endregion

        #region Session Info
        public SessionIdentifier StartSession(SessionType sessionType, ClientIdentifier clientID)
        {
            ThrowIfNotInitialized();
            return _sessionManager.StartSession(sessionType, clientID);
        }

        public bool EndSession(SessionType sessionType, ClientIdentifier clientID, SessionIdentifier sessionID)
        {
            ThrowIfNotInitialized();
            return _sessionManager.EndSession(sessionType, clientID, sessionID);
        }

        public SessionType GetSessionInProgress()
        {
            ThrowIfNotInitialized();
            return _sessionManager.SessionInProgress;
        }

        public bool IsSessionInProgress(SessionType sessionType)
        {
            ThrowIfNotInitialized();
            return _sessionManager.IsSessionInProgress(sessionType);
        }
        #endregion Session Info

        #region Client Access Info
        public bool IsExclusiveAccessAvailable()
        {
            ThrowIfNotInitialized();
            return _accessManager.IsExclusiveAccessAvailable;
        }

        public bool GetExclusiveAccess(ClientIdentifier clientID)
        {
            ThrowIfNotInitialized();
            return _accessManager.GetExclusiveAccess(clientID);
        }

        public bool ReleaseExclusiveAccess(ClientIdentifier clientID)
        {
            ThrowIfNotInitialized();
            return _accessManager.ReleaseExclusiveAccess(clientID);
        }

        public bool IsAccessOwner(ClientIdentifier clientID)
        {
            ThrowIfNotInitialized();
            return _accessManager.IsClientAccessOwner(clientID);
        }
        #endregion Access Info

        #endregion Query Info

        protected override bool OnEventInternal(EventData eventData)
        {
            if (eventData is SpectrumEventData)
            {
                // For example, a spectrum whose trailer has scan number 42 is cached. A
                // SpectrumScanNoEventData with ScanNumber 42 then re-enters OnEvent, is not a
                // spectrum on this pass, and the base class queues it.
                _spectrumDataCache.AddLatestScanData((SpectrumEventData)eventData);
                eventData = new SpectrumScanNoEventData
                {
                    ScanNumber = ((SpectrumEventData)eventData).Trailer.ScanNumber,
                };
                OnEvent(eventData);
                // Returning true keeps the full spectrum out of the to-client queue, so only the
                // scan number travels through it.
                return true;
            }
            else
            {
                return base.OnEventInternal(eventData);
            }
        }

        protected override bool PostProcessMessageInternal(MessageType messageType, EventData eventData)
        {
            if (eventData is SpectrumScanNoEventData)
            {
                ProcessSpectrum((SpectrumScanNoEventData)eventData);
                // Returning true keeps the scan-number marker from reaching the services' ordinary
                // OnEvent.
                return true;
            }
            else
            {
                return base.PostProcessMessageInternal(messageType, eventData);
            }
        }

        /// <summary>
        /// Removing the scan from the cache means each scan is delivered once. If another path
        /// already removed scan 42, the result is null and nothing is sent. Services that are not
        /// QUASANIXInstCommServer are skipped.
        /// </summary>
        private void ProcessSpectrum(SpectrumScanNoEventData ssnd)
        {
            SpectrumEventData sd = _spectrumDataCache.RemoveScanData(ssnd.ScanNumber);
            if (sd != null)
            {
                System.Collections.Generic.List<QUASANIXCommServer> services;
                // This uses the same pattern as the base PostProcessMessage. Services are called
                // outside the lock, and a failure in one is logged without stopping the rest.
                lock (_services)
                {
                    services = _services.ToList();
                }

                services.ForEach(o =>
                {
                    try
                    {
                        (o as QUASANIXInstCommServer)?.OnSpectrumEvent(sd);
                    }
                    catch (Exception e)
                    {
                        Log.Logger.LogError("QUASANIXCommManagerOnSpectrumEventFailed", "Brimerel.QUASANIX.Framework.WCF.Server.QUASANIXInstCommServerManager", "QUASANIXCommManager:OnSpectrumEvent Event Handler Threw Exception.", e);
                    }
                });
            }

        }

        #region Member Data
        private IDataStore _dataStore;
        private IAccessManager _accessManager;
        private ISessionManager _sessionManager;
        private ISpectrumDataCache _spectrumDataCache;
        #endregion Member Data

        /// <summary>
        /// SendCommand calls this only after its initialization check, so the managers are already
        /// set.
        /// </summary>
        protected override void ThrowIfNoAccessOrSession(ClientIdentifier clientID, CommandData command)
        {
            if (command.ExclusiveAccessRequired)
            {
                if (_accessManager.IsClientAccessOwner(clientID) == false)
                {
                    throw new QUASANIXFrameworkException("Exclusive Access Required To Execute Command ( " + command.ToString() + " ).");
                }
            }

            if (command.SessionRequired)
            {
                // When RequiredSessionType is set, only a session of that type counts; otherwise
                // any session in progress is enough.
                if (command.RequiredSessionType != null)
                {
                    if (_sessionManager.IsSessionInProgress(command.RequiredSessionType) == false)
                    {
                        throw new QUASANIXFrameworkException("Session With Session Type ( " + command.RequiredSessionType?.ToString() + " ) Required To Execute Command ( " + command.ToString() + " )");
                    }
                }
                else
                {
                    if (_sessionManager.IsSessionInProgress() == false)
                    {
                        throw new QUASANIXFrameworkException("Session Required To Execute Command ( " + command.ToString() + " )");
                    }
                }
            }
        }

        /// <summary>
        /// QUASANIXInstCommServer pairs this with GetSessionInProgress during disconnect cleanup to
        /// end the current session.
        /// </summary>
        internal SessionIdentifier GetSessionIDInProgress()
        {
            ThrowIfNotInitialized();
            return _sessionManager.SessionID;
        }
    }
}
