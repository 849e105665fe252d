using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.EventService;

namespace Brimerel.QUASANIX.Framework.SessionAccess
{
    /// <summary>
    /// Client-side session manager; the start, end and publish steps come from SessionManagerBase,
    /// and this class supplies the events and payloads.
    /// </summary>
    internal class ClientSessionManager : SessionManagerBase, IClientSessionManager
    {
        public event ClientSessionStartedEventHandler SessionStarted = delegate {};
        public event ClientSessionEndedEventHandler SessionEnded = delegate {};

        public ClientSessionManager(IEventService eventService) 
            : base(eventService)
        {
        }

        public bool StartSession(SessionType sessionType)
        {
            return StartSessionInternal(sessionType);
        }

        public bool EndSession(SessionType sessionType)
        {
            // Always ends the session this manager currently holds, by its own SessionID.
            return EndSessionInternal(sessionType, SessionID);
        }

        /// <summary>
        /// Event notification that a new session has been successfully started.
        /// </summary>
        protected override void OnSessionStarted()
        {
            // Raised with SessionInProgress, so it has to run after the base class records the new
            // session.
            SessionStarted(this, SessionInProgress);
        }

        /// <summary>
        /// Event Notification that a session has ended.
        /// </summary>
        protected override void OnSessionEnded(SessionType sessionType, SessionIdentifier sessionID)
        {
            // The ended type is passed in because the base class may already have cleared its
            // current session.
            SessionEnded(this, sessionType);
        }

        /// <summary>
        /// Creates EventData used to notify interested clients that a new session has been successfully started.
        /// </summary>
        protected override EventData GetSessionStartedEventData()
        {
            // Builds its fields from the current session, so it must be called while that session
            // is still recorded.
            return new ClientSessionEventData() { SessionType = SessionInProgress, SessionID = SessionID, SessionStarted = true, SessionEnded = false };
        }

        /// <summary>
        /// Creates EventData used to notify interested clients that a session has ended.
        /// </summary>
        protected override EventData GetSessionEndedEventData(SessionType sessionType, SessionIdentifier sessionID)
        {
            return new ClientSessionEventData() { SessionType = sessionType, SessionID = sessionID, SessionStarted = false, SessionEnded = true };
        }
    }
}
