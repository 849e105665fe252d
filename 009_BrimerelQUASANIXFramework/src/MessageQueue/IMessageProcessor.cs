using System;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.MessageQueue
{
    /// <summary>
    /// Processes Message Queue items.
    /// </summary>
    /// <typeparam name="TData">The type of the data.</typeparam>
    public interface IMessageProcessor<TData> : IDisposable
        where TData : class
    {
        /// <summary>
        /// Processes the specified message type.
        /// </summary>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="data">The data.</param>
        /// <param name="clientType">Client type.</param>
        void Process(MEF.MessageType messageType, TData data, ClientType clientType = null);
    }
}
