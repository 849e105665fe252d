namespace Brimerel.QUASANIX.Framework.MessageQueue
{
    /// <summary>
    /// Message queue item state.
    /// </summary>
    public enum MessageQueueItemState
    {
        /// <summary>
        /// Item received.
        /// </summary>
        Received,
        /// <summary>
        /// Item processed.
        /// </summary>
        Processed
    }
}
