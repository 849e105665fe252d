namespace Brimerel.QUASANIX.Framework.MEF
{
    /// <summary>
    /// MessageHandler.
    /// </summary>
    /// <typeparam name="TData">The type of the data.</typeparam>
    public interface IMessageHandler<TData>
        where TData : class
    {
        /// <summary>
        /// Processes the message.
        /// </summary>
        /// <param name="data">The data.</param>
        void Process(MessageData<TData> data);
    }
}
