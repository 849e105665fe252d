using System;

namespace Brimerel.QUASANIX.Framework.MEF
{
    /// <summary>
    /// MessageHandler metadata.
    /// </summary>
    public interface IMessageHandlerMetadata
    {
        /// <summary>
        /// Types.
        /// </summary>
        Type[] Types { get; }
        /// <summary>
        /// Client type.
        /// </summary>
        Type ClientType { get; }
        /// <summary>
        /// Message type.
        /// </summary>
        Brimerel.QUASANIX.Framework.MEF.MessageType MessageType { get; }
        /// <summary>
        /// Execution priority.
        /// </summary>
        Brimerel.QUASANIX.Framework.MEF.ExecutionPriority ExecutionPriority { get; }
    }
}
