/*
 * Holds the single current session, a type plus a new SessionIdentifier, and runs start and end as
 * template methods. Under _lockObj each one changes the state, calls the subclass hook for
 * subscribers, then builds and publishes the subclass's event data. The outcome is logged after
 * the lock is released. A start while a session is running is refused, and an end succeeds only
 * when both the type and the identifier match.
 */
using System;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Log;
using Brimerel.QUASANIX.Framework.EventService;

namespace Brimerel.QUASANIX.Framework.SessionAccess
{
    internal abstract class SessionManagerBase : InfinityMarshalByRefObject
    {
        private IEventService _eventService;

        /// <summary>
        /// Null means no session. Only StartSessionInternal and EndSessionInternal set or clear it,
        /// and SessionID together with it.
        /// </summary>
        public SessionType SessionInProgress
        {
            get;
            private set;
        }

        public Brimerel.QUASANIX.Framework.Common.SessionIdentifier SessionID
        {
            get;
            private set;
        }

        /// <summary>
        /// Protected so subclasses can do their own checks inside the same critical section.
        /// </summary>
        protected object _lockObj = new object();

        public SessionManagerBase(IEventService eventService)
        {
            if (eventService == null)
            {
                throw new ArgumentNullException("eventService");
            }

            _eventService = eventService;
        }

        public bool IsSessionInProgress()
        {
            return SessionInProgress != null;
        }

        public bool IsSessionInProgress(SessionType sessionType)
        {
            // When no session is running this returns false, even for a null argument.
            if (IsSessionInProgress())
            {
                return SessionInProgress == sessionType;
            }

            return false;
        }

        public bool IsSessionInProgress(SessionIdentifier sessionID)
        {
            if (IsSessionInProgress())
            {
                return SessionID == sessionID;
            }

            return false;
        }

        protected abstract void OnSessionStarted();

        protected bool StartSessionInternal(SessionType sessionType)
        {
            // The debug line is written before the null check, so it appears even when the call
            // then throws.
            Brimerel.QUASANIX.Framework.Log.Logger.LogDebug("StartSessionInternal",
                                                     "Brimerel.QUASANIX.Framework.SessionAccess.SessionManagerBase",
                                                     string.Format("Starting session {0}", sessionType));

            if (sessionType == null)
            {
                throw new ArgumentNullException("sessionType");
            }

            bool sessionStarted = false;

            lock (_lockObj)
            {
                //Do not reset the latest session if one has been set.
                if (!IsSessionInProgress())
                {
                    // State is set before OnSessionStarted, so handlers see the new session. If a
                    // handler throws, the error is logged and rethrown, and the session stays
                    // started with no event published and no outcome logged.
                    SessionInProgress = sessionType;
                    SessionID = new SessionIdentifier();
                    sessionStarted = true;

                    // Call all event subscribers
                    try
                    {
                        OnSessionStarted();
                    }
                    catch (Exception exc)
                    {
                        Logger.LogError("SessionManagerBaseStartSessionFailed", "Brimerel.QUASANIX.Framework.SessionAccess.SessionManagerBase", "SessionManagerBase:StartSession Event Handler Threw Exception.", exc);
                        throw;
                    }

                    EventData eventData = GetSessionStartedEventData();

                    // A subclass can return null to publish nothing.
                    if (eventData != null)
                    {
                        _eventService.Publish(eventData);
                    }
                }
            }

            // Virtual and called outside the lock; SessionManager overrides it.
            LogSessionStarted(sessionType, sessionStarted);
            return sessionStarted;
        }

        protected abstract void OnSessionEnded(SessionType sessionType, SessionIdentifier sessionID);

        protected bool EndSessionInternal(SessionType sessionType, SessionIdentifier sessionID)
        {
            Brimerel.QUASANIX.Framework.Log.Logger.LogDebug("EndSessionInternal",
                             "Brimerel.QUASANIX.Framework.SessionAccess.SessionManagerBase",
                             string.Format("Ending session {0} {1}", sessionType, sessionID?.ID));

            if (sessionType == null)
            {
                throw new ArgumentNullException("sessionType");
            }

            bool sessionEnded = false;

            lock (_lockObj)
            {
                // Both the type and the identifier must match the current session; a match on one
                // alone ends nothing.
                if (IsSessionInProgress(sessionType) && IsSessionInProgress(sessionID))
                {
                    // The ID is kept before the state is cleared, so the hook and the payload
                    // still get it while subscribers already see no session.
                    SessionIdentifier lastSessionID = SessionID;
                    SessionInProgress = null;
                    SessionID = null;
                    sessionEnded = true;

                    // Call all event subcribers
                    try
                    {
                        OnSessionEnded(sessionType, lastSessionID);                       
                    }
                    catch (Exception exc)
                    {
                        Logger.LogError("SessionManagerEndSessionFailed", "Brimerel.QUASANIX.Framework.SessionAccess.SessionManager", "SessionManager:EndSession Event Handler Threw Exception.", exc);
                        // The session stays ended when a subscriber throws; the event is not
                        // published and the outcome is not logged.
                        throw;
                    }

                    EventData eventData = GetSessionEndedEventData(sessionType, lastSessionID);

                    if (eventData != null)
                    {
                        _eventService.Publish(eventData);
                    }
                }
            }

            // Logged outside the lock; false also covers a mismatched type or ID.
            LogSessionEnded(sessionType, sessionEnded);
            return sessionEnded;
        }

        protected abstract EventData GetSessionStartedEventData();

        protected abstract EventData GetSessionEndedEventData(SessionType sessionType, SessionIdentifier sessionID);

        protected virtual void LogSessionStarted(SessionType sessionType, bool sessionStarted)
        {
            if (sessionStarted)
            {
                Logger.LogInformation("SessionManagerBaseStartSession", "Brimerel.QUASANIX.Framework.SessionAccess.SessionManagerBase", "SessionManagerBase:StartSessionInternal(): Session Started - SessionType: {0}", sessionType.GetType().Name);
            }
            else
            {
                Logger.LogInformation("SessionManagerBaseStartSession", "Brimerel.QUASANIX.Framework.SessionAccess.SessionManagerBase", "SessionManagerBase:StartSessionInternal(): Session Not Started - SessionType: {0}", sessionType.GetType().Name);
            }
        }

        protected virtual void LogSessionEnded(SessionType sessionType, bool sessionEnded)
        {
            if (sessionEnded)
            {
                Logger.LogInformation("SessionManagerBaseEndSession", "Brimerel.QUASANIX.Framework.SessionAccess.SessionManagerBase", "SessionManagerBase:EndSessionInternal(): Session Ended - SessionType: {0}", sessionType.GetType().Name);
            }
            else
            {
                Logger.LogInformation("SessionManagerBaseEndSession", "Brimerel.QUASANIX.Framework.SessionAccess.SessionManagerBase", "SessionManagerBase:EndSessionInternal(): Session Not Ended - SessionType: {0}", sessionType.GetType().Name);
            }
        }
    }
}
