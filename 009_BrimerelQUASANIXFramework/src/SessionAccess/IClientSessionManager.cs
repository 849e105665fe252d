using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.SessionAccess
{
    /// <summary>
    /// Delegate for receiving notifications when a client session is successfully started.
    /// </summary>
    /// <param name="sessionManager">IClientSessionManager instance</param>
    /// <param name="sessionType">session type</param>
    public delegate void ClientSessionStartedEventHandler(IClientSessionManager sessionManager, SessionType sessionType);

    /// <summary>
    /// Delegate for receiving notifications when a client session is ended.
    /// </summary>
    /// <param name="sessionManager">IClientSessionManager instance</param>
    /// <param name="sessionType">session type</param>
    public delegate void ClientSessionEndedEventHandler(IClientSessionManager sessionManager, SessionType sessionType);

    /// <summary>
    /// Interface to manage client sessions.
    /// </summary>
    public interface IClientSessionManager
    {
        /// <summary>
        /// Event to notify clients when a new session is started.
        /// </summary>
        event ClientSessionStartedEventHandler SessionStarted;

        /// <summary>
        /// Event to notify clients when a session is ended.
        /// </summary>
        event ClientSessionEndedEventHandler SessionEnded;

        /// <summary>
        /// Current Session identifier, if a session is in progress, SessionIdentifier.Invalid otherwise
        /// </summary>
        SessionIdentifier SessionID { get; }

        /// <summary>
        /// Current session type if a session is in progress, SessionType.None otherwise
        /// </summary>
        SessionType SessionInProgress { get; }

        /// <summary>
        /// Start a new session. Returns true is session was started, false otherwise. 
        /// </summary>
        /// <param name="sessionType" > Type of session requested by the caller </param>
        bool StartSession(SessionType sessionType);

        /// <summary>
        /// Terminate an existing session. Returns true if session was ended, false otherwise.
        /// </summary>
        /// <param name="sessionType" > Type of session requested to end by the caller </param>
        bool EndSession(SessionType sessionType);

        /// <summary>
        /// Request to see if a session is in progress. If yes, session type is one of the valid types (non Invalid or none).
        /// </summary>
        bool IsSessionInProgress();

        /// <summary>
        /// Request to see if the session in progress is of the request type
        /// </summary>
        /// <param name="sessionType">Session type that the client is querying</param>
        /// <returns>If the query session type matches the one that is in progress</returns>
        bool IsSessionInProgress(SessionType sessionType);
    }
}
