namespace Brimerel.QUASANIX.Framework.MEF
{
    /// <summary>
    /// Message type.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Messages that flows from server to client.
        /// </summary>
        ToClient,
        /// <summary>
        /// Messages that flows from client to server.
        /// </summary>
        FromClient,
        /// <summary>
        /// Messages that flows from server to instrument.
        /// </summary>
        ToInstrument,
        /// <summary>
        /// Messages that flows from instrument to server.
        /// </summary>
        FromInstrument,
        /// <summary>
        /// Internal server messages.
        /// </summary>
        FromServer,
        /// <summary>
        /// Internal event service.
        /// </summary>
        EventService
    }
}
