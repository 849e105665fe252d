/*
 * Ties session start and end to client access ownership and supplies the concrete hooks that
 * SessionManagerBase calls: subscriber events, event payloads and log lines that add the owning
 * client's type. StartSession and EndSession check IsClientAccessOwner under _lockObj and then
 * call the base's internal methods, which take the same lock again. Monitor locks are re-entrant,
 * so this nests instead of deadlocking. A caller that is not the access owner gets null or false,
 * and nothing is logged or published.
 */
using System;
using System.ComponentModel.Composition;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Log;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.DataStore;

namespace Brimerel.QUASANIX.Framework.SessionAccess
{
    internal class SessionManager : SessionManagerBase, ISessionManager
    {
        /// <summary>
        /// The empty initial handlers let OnSessionStarted and OnSessionEnded raise the events
        /// without a null check.
        /// </summary>
        public event SessionStartedEventHandler SessionStarted = (e, o) => { };

        public event SessionEndedEventHandler SessionEnded = (e, o) => { };

        private IAccessManager _accessManager = null;
        private Brimerel.QUASANIX.Framework.DataStore.IDataStore _dataStore = null;

        /// <summary>
        /// This is the access manager's current owner, not the client passed to StartSession or
        /// EndSession. Log lines and event payloads use it.
        /// </summary>
        public Brimerel.QUASANIX.Framework.Common.ClientIdentifier ClientID
        {
            get { return _accessManager.AccessOwner; }
        }

        public SessionManager(IAccessManager accessManager, Brimerel.QUASANIX.Framework.EventService.IEventService eventService, Brimerel.QUASANIX.Framework.DataStore.IDataStore dataStore)
            : base(eventService)
        {
            if (accessManager == null)
            {
                throw new ArgumentNullException("accessManager");
            }

            if (dataStore == null)
            {
                throw new ArgumentNullException("dataStore");
            }

            _accessManager = accessManager;
            _dataStore = dataStore;
        }

        public SessionIdentifier StartSession(SessionType sessionType, ClientIdentifier clientID)
        {
            if (sessionType == null)
            {
                throw new ArgumentNullException("sessionType");
            }

            if (clientID == null)
            {
                throw new ArgumentNullException("clientID");
            }

            bool sessionStarted = false;              

            lock (_lockObj)
            {
                if (_accessManager.IsClientAccessOwner(clientID))
                {
                    sessionStarted = StartSessionInternal(sessionType);
                }
            }

            // After a successful start this is the identifier the base has just created. A
            // non-owner, or a start while a session is already running, yields null.
            return (sessionStarted) ? SessionID : null;
        }

        public bool EndSession(SessionType sessionType, ClientIdentifier clientID, Brimerel.QUASANIX.Framework.Common.SessionIdentifier sessionID)
        {
            if (sessionType == null)
            {
                throw new ArgumentNullException("sessionType");
            }

            if (clientID == null)
            {
                throw new ArgumentNullException("clientID");
            }

            bool sessionEnded = false;

            lock (_lockObj)
            {
                if (_accessManager.IsClientAccessOwner(clientID))
                {
                    // sessionID is not checked here. The base ends the session only if both the
                    // type and this ID match the current session.
                    sessionEnded = EndSessionInternal(sessionType, sessionID);
                }
            }

            return sessionEnded;
        }

        /// <summary>
        /// Replaces the base log lines rather than adding to them. The client type is logged by the
        /// runtime type name of ClientID.ClientType.
        /// </summary>
        protected override void LogSessionStarted(SessionType sessionType, bool sessionStarted)
        {
            if (sessionStarted)
            {
                Logger.LogInformation("SessionManagerStartSession", "Brimerel.QUASANIX.Framework.SessionAccess.SessionManager", "SessionManager:StartSession(): Session Started - SessionType: {0} ClientType: {1}", sessionType.GetType().Name, ClientID.ClientType.GetType().Name);
            }
            else
            {
                Logger.LogInformation("SessionManagerStartSession", "Brimerel.QUASANIX.Framework.SessionAccess.SessionManager", "SessionManager:StartSession(): Session Not Started - SessionType: {0} ClientType: {1}", sessionType.GetType().Name, ClientID.ClientType.GetType().Name);
            }
        }

        protected override void LogSessionEnded(SessionType sessionType, bool sessionEnded)
        {
            if (sessionEnded)
            {
                Logger.LogInformation("SessionManagerEndSession", "Brimerel.QUASANIX.Framework.SessionAccess.SessionManager", "SessionManager:EndSession(): Session Ended - SessionType: {0} ClientType: {1}", sessionType.GetType().Name, ClientID.ClientType.GetType().Name);
            }
            else
            {
                Logger.LogInformation("SessionManagerEndSession", "Brimerel.QUASANIX.Framework.SessionAccess.SessionManager", "SessionManager:EndSession(): Session Not Ended - SessionType: {0} ClientType: {1}", sessionType.GetType().Name, ClientID.ClientType.GetType().Name);
            }
        }

        protected override void OnSessionStarted()
        {
            // The base has already set SessionInProgress, so subscribers receive the session that
            // is just starting.
            SessionStarted(this, SessionInProgress);
        }

        protected override void OnSessionEnded(SessionType sessionType, SessionIdentifier sessionID)
        {
            // Subscribers receive only the session type; the base has already cleared its own
            // state.
            SessionEnded(this, sessionType);
        }

        protected override EventData GetSessionStartedEventData()
        {
            // StartDateTime is taken when the payload is built, after subscribers have run.
            return new SessionEventData()
            {
                SessionType = SessionInProgress,
                SessionID = SessionID,
                SessionStarted = true,
                SessionEnded = false,
                SessionOwner = ClientID,
                StartDateTime = DateTime.Now
            };
        }

        protected override EventData GetSessionEndedEventData(SessionType sessionType, SessionIdentifier sessionID)
        {
            // The ended payload's StartDateTime comes from the SessionEventData the data store
            // returns. The type and ID arrive as arguments because the base has already cleared
            // SessionInProgress and SessionID.
            SessionEventData sessionEventData = _dataStore.GetData<SessionEventData>();

            return new SessionEventData()
            {
                SessionType = sessionType,
                SessionID = sessionID,
                SessionStarted = false,
                SessionEnded = true,
                SessionOwner = ClientID,
                EndDateTime = DateTime.Now,
                StartDateTime = sessionEventData.StartDateTime
            };
        }
    }
}
