using System.Collections.Generic;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.WCF
{
    /// <summary>
    /// Interface to a QUASANIX client or emulator proxy to a server.
    /// </summary>
    public interface ITNGComm
    {
        /// <summary>
        /// Connect to a QUASANIX server and retrieve a client identifier for communication. An emulator will also use the
        /// returned value for such communication.
        /// </summary>
        /// <param name="clientType">Client type associated with this proxy</param>
        /// <returns>Client identifier assigned to this client</returns>
        ClientIdentifier Connect(ClientType clientType);

        /// <summary>
        /// Disconnect from a server.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Get the client type associated with the proxy
        /// </summary>
        /// <returns>Client type</returns>
        ClientType GetClientType();

        /// <summary>
        /// Check whether the server is alive.
        /// </summary>
        /// <returns>True is the server is alive, false otherwise.</returns>
        bool IsAlive();

        /// <summary>
        /// Subscribe to specific data types.
        /// </summary>
        /// <param name="types">List of data types to subscribe to</param>
        void Subscribe(List<DataType> types);

        /// <summary>
        /// Remove subscription to a specific data types
        /// </summary>
        /// <param name="types">List of data types to unsubscribe</param>
        void Unsubscribe(List<DataType> types);

        /// <summary>
        /// Send user or emulator command to server or instrument.
        /// </summary>
        /// <param name="command">Command to send to server or instrument</param>
        void SendCommand(CommandData command);
    }
}
