using System;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Framework.WCF.Server
{
    /// <summary>
    /// Interface to implement a QUASANIX server.
    /// </summary>
    public interface ITNGServer
    {
        /// <summary>
        /// Start the instrument or client communication server with the specified data contract 
        /// resolver.
        /// </summary>
        /// <param name="instServer">Flag to start a server for instrument or client emulator</param>
        /// <param name="dataContractResolver">Resolver object based on DataContractResolver</param>
        void Start(bool instServer, DataContractResolver dataContractResolver);

        /// <summary>
        /// Stops the QUASANIX communication server.
        /// </summary>
        /// <param name="timeout">Maximum time wait for server stop operation completes</param>
        void Stop(TimeSpan timeout);
    }
}
