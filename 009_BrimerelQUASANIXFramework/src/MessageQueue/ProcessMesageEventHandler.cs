using Brimerel.QUASANIX.Framework.MEF;

namespace Brimerel.QUASANIX.Framework.MessageQueue
{
    /// <summary>
    /// Process message event handler.
    /// </summary>
    /// <typeparam name="TData">The type of the data.</typeparam>
    /// <param name="messageType">Type of the message.</param>
    /// <param name="data">The data.</param>
    public delegate void ProcessMessageEventHandler<TData>(MessageType messageType, TData data) where TData : class;
}
