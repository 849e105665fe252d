/*
 * Pairs a wrapped handler with the metadata MEF attached to its export. It forwards the metadata
 * fields so that MessageHandlerAccess can file the handler and order it.
 */
using System;

using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.MEF
{
	/// <summary>
	/// Metadata For Message Handler MEF Imports.
	/// </summary>
	internal class MessageHandlerMetadata<TData> : MessageHandler<TData>, IMessageHandlerMetadata where TData : class
	{
		public MessageHandlerMetadata(IMessageHandler<TData> handler, IMessageHandlerMetadata metadata) :
            base(handler)
		{
			Metadata = metadata;
		}

		public MessageHandlerMetadata(Action<MessageData<TData>> action, IMessageHandlerMetadata metadata) :
            base(action)
		{
			Metadata = metadata;
		}

		/// <summary>
		/// Kept private, so callers see the metadata only through the read-only properties below.
		/// </summary>
		private IMessageHandlerMetadata Metadata { get; set; }

        public Type[] Types 
        {
            get { return Metadata.Types; }
        }
		public Type ClientType
		{
			get { return Metadata.ClientType; }
		}
		public MessageType MessageType
		{
			get { return Metadata.MessageType; }
		}
        /// <summary>
        /// The MessageHandlerAccess comparer sorts on this value, with the highest priority first.
        /// </summary>
        public ExecutionPriority ExecutionPriority
        {
            get { return Metadata.ExecutionPriority; }
        }
	}
}
