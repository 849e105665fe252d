using System;
using System.ComponentModel.Composition;

using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.MEF
{
	/// <summary>
    /// Device Client Message Handler Attribute
	/// </summary>
	[MetadataAttribute]
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public class MessageHandlerMethodAttribute : MessageHandlerAttribute

	{
        /// <param name="messageType">Tell The QUASANIX.Framework.MessageHandlers.MessageHandlerAccess<TData> The MessageType This MessageHandler Consumes. </param>
        /// <param name="types">Tell The QUASANIX.Framework.MessageHandlers.MessageHandlerAccess<TData> The Data Types This MessageHandler Consumes.</param>
		public MessageHandlerMethodAttribute(MessageType messageType, params Type[] types) :
			base(MessageTypeHelper.GetMessageDataActionType(messageType), messageType, types)
		{
		}
	}
}
