/*
 * Shared base for the class and method handler attributes. It exports under the contract type it
 * is given, and MEF reads its properties back as IMessageHandlerMetadata for each import.
 */
using System;

using Brimerel.QUASANIX.Framework.Common;
using System.ComponentModel.Composition;

namespace Brimerel.QUASANIX.Framework.MEF
{
	public abstract class MessageHandlerAttribute : ExportAttribute, IMessageHandlerMetadata
	{
		public MessageHandlerAttribute(Type t, MessageType messageType, params Type[] types) : base(t)
		{
			if (types == null)
			{
				throw new ArgumentNullException("types");
			}
			// MessageHandlerAccess files each handler under every listed type, so an empty list
			// would register the handler nowhere.
			if (types.Length == 0)
			{
				throw new ArgumentException("Empty Type Array To MessageType = " + messageType.ToString());
			}
			foreach (Type type in types)
			{
				if (type == null)
				{
					throw new ArgumentException("Null Type To MessageType = " + messageType.ToString());
				}
			}
			Types = types;

			this.MessageType = messageType;
			// ClientType stays null unless it is set, and null files the handler in the default
			// client slot.
			ExecutionPriority = ExecutionPriority.Normal;
		}

        public Type[] Types { get; private set; }
		public Type ClientType { get; set; }
		public MessageType MessageType { get; private set; }
        public ExecutionPriority ExecutionPriority { get; set; }
	}
}
