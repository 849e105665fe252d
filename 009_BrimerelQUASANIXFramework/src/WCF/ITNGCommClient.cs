using System.Collections.Generic;
using System.Threading.Tasks;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.WCF
{
    /// <summary>
    /// Proxy to QUASANIX Client or QUASANIX emulator.
    /// </summary>
    public interface ITNGCommClient
    {
        /// <summary>
        /// Initiates a proxy to the server and gets a unique 'ClientIdentier' from the server to identify 
        /// the current client.
        /// </summary>
        /// <param name="clientType">Info on the client trying to connect to the server. This is not a strong identifier.</param>
        /// <returns>Unique client identifier to identify the client.</returns>
        ClientIdentifier Connect(ClientType clientType);

        /// <summary>
        /// Disconnects from the communication service.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Returns the originally requested client type for the client proxy.
        /// </summary>
        ClientType GetClientType();

        /// <summary>
        /// Polling interface that can be used to see if the server is alive.
        /// </summary>
        ///<param name="destClientType">If the server represented by the client is to be checked for liveliness</param>
        /// <returns>True if the server responded to this client, false if there is no response or is the client has already disconnected.</returns>
        bool IsAlive(ClientType destClientType);

        /// <summary>
        /// Subscribe to all instrument and server events.
        /// </summary>
        /// <param name="destClientType">The client type of the events to subscribe to. If this value is null, events from instrument (Device server) will be subscribed.</param>
        void Subscribe(ClientType destClientType = null);

        /// <summary>
        /// Subscribe to certain spectrum data events. List of data types in the event can include Spectrum Header, TrailerExtra, XYData or FilterString.
        /// </summary>
        /// <param name="types">Specific spectrum types to subscribe for, if instrument will allow</param>
        /// <param name="destClientType">The client type of the events to subscribe to. If this value is null, events from instrument (Device server) will be subscribed.</param>
        void Subscribe(List<DataType> types, ClientType destClientType = null);

        /// <summary>
        /// Unsubscribe to instrument and server events.
        /// </summary>
        /// <param name="destClientType">The client type of the events to unsubscribe to. If this value is null, events from instrument (Device server) will be unsubscribed.</param>
        void Unsubscribe(ClientType destClientType = null);

        /// <summary>
        /// Unsubscribe from certain spectrum events. List of data types in the event can include Spectrum Header, TrailerExtra, XYData or FilterString.
        /// Is header is unsubscribed, all other spectrum subscriptions are implictly removed.
        /// </summary>
        /// <param name="types">Specific spectrum types to unsubscribe from</param>
        /// <param name="destClientType">The client type of the events to unsubscribe to. If this value is null, events from instrument (Device server) will be unsubscribed.</param>
        void Unsubscribe(List<DataType> types, ClientType destClientType = null);

        /// <summary>
        /// Send a command to an instrument from a client for processing. Please use ProcessCommandAsync or ProcessCommand to 
        /// send user commands.
        /// </summary>
        /// <param name="command">Command to send to a client or a server or an instrument</param>
        void SendCommand(CommandData command);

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
        /// <returns>True if session was ended, false otherwise.</returns>
        bool EndSession(SessionType sessionType, SessionIdentifier sessionID);

        /// <summary>
        /// Get the current session in progress (access granted)
        /// </summary>
        SessionType GetSessionInProgress();

        /// <summary>
        /// Check if a specific session type is in progress
        /// </summary>
        /// <param name="sessionType">Session type to check</param>
        /// <returns>True if session was in progress, false otherwise</returns>
        bool IsSessionInProgress(SessionType sessionType);

        /// <summary>
        /// Query server if exclusive access is available.
        /// </summary>
        /// <returns>True if exclusive access is available, false otherwise</returns>
        bool IsExclusiveAccessAvailable();

        /// <summary>
        /// Request server for exclusive access for the session.
        /// </summary>
        /// <returns>True if access was granted, false otherwise</returns>
        bool GetExclusiveAccess();

        /// <summary>
        /// Request server to release exclusive access for the session.
        /// </summary>
        /// <returns>True if session was ended, false otherwise</returns>
        bool ReleaseExclusiveAccess();

        /// <summary>
        /// Check if the current session has got exclusive access. Some services which use SendCommand might need exclusive access and the commands might error out.
        /// </summary>
        bool IsAccessOwner();

        /// <summary>
        /// Allows to query cached data in the server. Not all data types are cached, check documentation for list of cached params. Use this instead of
        /// SendCommands for data that is available.
        /// </summary>
        EventData GetDataStoreData(DataType dataType);

        /// <summary>
        /// Subscribe to spectrum data from the device.
        /// </summary>
        void SubscribeSpectrum();

        /// <summary>
        /// Unsubscribe from spectrum data.
        /// </summary>
        void UnsubscribeSpectrum();

        /// <summary>
        /// Client identifier assigned to this client by the server.
        /// </summary>
        ClientIdentifier ClientID { get; }

        /// <summary>
        /// Sends a command and waits for the resulting event data.
        /// </summary>
        /// <typeparam name="T">Expected type of the resulting event data.</typeparam>
        /// <param name="command">Command to send</param>
        /// <param name="millisecondsTimeout">Maximum time to wait for the result</param>
        /// <returns>Resulting event data</returns>
        T ProcessCommand<T>(CommandData command, int millisecondsTimeout = 15000) where T : EventData;

        /// <summary>
        /// Sends a command and asynchronously waits for the resulting event data.
        /// </summary>
        /// <typeparam name="T">Expected type of the resulting event data.</typeparam>
        /// <param name="command">Command to send</param>
        /// <param name="millisecondsTimeout">Maximum time to wait for the result</param>
        /// <returns>Task yielding the resulting event data</returns>
        Task<T> ProcessCommandAsync<T>(CommandData command, int millisecondsTimeout = 15000) where T : EventData;

        /// <summary>
        /// Fires when spectrum data has been received.
        /// </summary>
        event SpectrumDataEventHandler SpectrumDataReceived;

        /// <summary>
        /// Queries cached data of the given event data type in the server.
        /// </summary>
        /// <typeparam name="T">Type of the cached event data.</typeparam>
        /// <returns>Cached event data</returns>
        T GetDataStoreData<T>() where T : EventData;
    }
}
