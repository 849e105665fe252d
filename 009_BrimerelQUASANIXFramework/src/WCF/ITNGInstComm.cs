using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.WCF
{
    /// <summary>
    /// Communication interface to an instrument.
    /// </summary>
    public interface ITNGInstComm : ITNGComm
    {
        /// <summary>
        /// Ask server to start a new session based on the provided session type.
        /// </summary>
        /// <param name="sessionType">Requested session type the caller is interested in.</param>
        /// <returns>A valid Session identifier if a session was successfully started or Invalid session identifier otherwise.</returns>
        SessionIdentifier StartSession(SessionType sessionType);

        /// <summary>
        /// Ask server to end an existing session which is in progress. It a session is in progress but server requires
        /// a different session id for the one in progress, it will return false
        /// </summary>
        /// <param name="sessionType">Session type of the session to be ended.</param>
        /// <param name="sessionID">Session identifier of the session to be ended.</param>
        bool EndSession(SessionType sessionType, SessionIdentifier sessionID);

        /// <summary>
        /// Get the current session in progress (access granted)
        /// </summary>
        /// <returns>Current session Type</returns>
        SessionType GetSessionInProgress();

        /// <summary>
        /// Check if a specific session type is in progress
        /// </summary>
        /// <param name="sessionType">Session type to check</param>
        bool IsSessionInProgress(SessionType sessionType);

        /// <summary>
        /// Query server if exclusive access is available.
        /// </summary>
        bool IsExclusiveAccessAvailable();

        /// <summary>
        /// Request server for exclusive access for the session. 
        /// </summary>
        bool GetExclusiveAccess();

        /// <summary>
        /// Request server to release exclusive access for the session.
        /// </summary>
        bool ReleaseExclusiveAccess();

        /// <summary>
        /// Check if the current session has got exclusive access.
        /// </summary>
        bool IsAccessOwner();

        /// <summary>
        /// Allows to query cached data in the server. Not all data types are cached, check documentation for list of cached params. Use this instead of
        /// SendCommands for data that is available.
        /// </summary>
        /// <param name="dataType">data type request to be serviced</param>
        EventData GetDataStoreData(DataType dataType);

        /// <summary>
        /// Subscribe to spectrum data from the device. Subscribe to appropriate parameters when start acquisitions are triggered. Two events
        /// are expected in a sequence, one to inform the start of a scan and the other one to inform the cuompletion of the scan, with data. If a client
        /// reconnects in between due to network issues, the client might not have the start event, but will always have the data event for spectrum.
        /// </summary>
        void SubscribeSpectrum();

        /// <summary>
        /// Unsubscribe from spectrum data.
        /// </summary>
        void UnsubscribeSpectrum();
    }
}
