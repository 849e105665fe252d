using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.SessionAccess
{
    /// <summary>
    /// Delegate definition for session notification when a session is StartSession.
    /// </summary>
    public delegate void SessionStartedEventHandler( ISessionManager sessionManager, SessionType sessionType );

    /// <summary>
    /// Delegate definition for session notification when a session is EndSession.
    /// </summary>
    public delegate void SessionEndedEventHandler( ISessionManager sessionManager, SessionType sessionType );

    /// <summary>
    /// ISessionManager interface. This particular interface is used by the server.
    /// </summary>
    public interface ISessionManager
    {
        /// <summary>
        /// This event is triggered when a new session is successfully StartSession.
        /// </summary>
        event SessionStartedEventHandler SessionStarted;

        /// <summary>
        /// This event is triggered when an existing session is successfully EndSession.
        /// </summary>
        event SessionEndedEventHandler SessionEnded;

        /// <summary>
        /// ClientID of the client that is currently logged in. Valid only when a session is in progress.
        /// </summary>
        ClientIdentifier ClientID { get; }


        /// <summary>
        /// SessionID of the session that is in progress. Valid only when a session is in progress.
        /// </summary>
        SessionIdentifier SessionID { get; }

        /// <summary>
        /// Session that is in progress (full access) or None.
        /// </summary>
        SessionType SessionInProgress { get; }

        /// <summary>
        /// Starts a new session of the given type if an existing session is not in progress, or returns
        /// a SessionIdentifier.Invalid on failure.
        /// </summary>
        SessionIdentifier StartSession(SessionType sessionType, ClientIdentifier clientID);

        /// <summary>
        /// Ends an existing session if it exists and returns true, or returns false on failure.
        /// </summary>
        bool EndSession(SessionType sessionType, ClientIdentifier clientID, SessionIdentifier sessionID);

        /// <summary>
        /// Queries if a session is in progress or not.
        /// </summary>
        bool IsSessionInProgress();

        /// <summary>
        /// Queries if a certain session type is in progress or not.
        /// </summary>
        bool IsSessionInProgress(SessionType sessionType);

        /// <summary>
        /// Queries if sessionID is the current session that is in progress.
        /// </summary>
        bool IsSessionInProgress(SessionIdentifier sessionID);
    }
}
