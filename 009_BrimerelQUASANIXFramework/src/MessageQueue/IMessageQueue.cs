using System;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.MessageQueue
{
    /// <summary>
    /// IMessageQueue.
    /// </summary>
    /// <typeparam name="TData">The type of the data.</typeparam>
    public interface IMessageQueue<TData> : IDisposable
        where TData : class
    {
        /// <summary>
        /// Fires when a message is dequeued, before processing.
        /// </summary>
        event ProcessMessageEventHandler<TData> PreProcessMessage;
        /// <summary>
        /// Fires when a message has been processed.
        /// </summary>
        event ProcessMessageEventHandler<TData> PostProcessMessage;

        /// <summary>
        /// Gets the type of the message.
        /// </summary>
        /// <value>
        /// The type of the message.
        /// </value>
        MEF.MessageType MessageType { get; }

        /// <summary>
        /// Gets the number of items in the queue.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Adds the specified data to the queue.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="clientType">Client type.</param>
        void Add(TData data, ClientType clientType = null);

        /// <summary>
        /// Clears this instance of all its contents.
        /// </summary>
        void Clear();
    }
}
