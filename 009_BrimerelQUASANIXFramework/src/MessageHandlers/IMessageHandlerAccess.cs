using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.MEF;

namespace Brimerel.QUASANIX.Framework.MessageHandlers
{
    /// <summary>
    /// Provides access to the message handlers.
    /// </summary>
    /// <typeparam name="TData">The type of the data.</typeparam>
    public interface IMessageHandlerAccess<TData> : IDisposable
        where TData : class
    {
        /// <summary>
        /// Gets the matching message handlers.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="msgType">Message type.</param>
        /// <param name="clientType">Client type.</param>
        /// <returns>Qualifying message handlers.</returns>
        List<IMessageHandler<TData>> GetMessageHandlers(MessageType msgType, Type type, ClientType clientType = null);
    }
}
