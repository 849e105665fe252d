/*
 * Wraps either an IMessageHandler<TData> or an Action<MessageData<TData>> behind one
 * IMessageHandler<TData>. This lets both MEF export styles be stored and called the same way.
 */
using System;
using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.MEF
{
	/// <summary>
	/// Holds MessageHandler Interface Or Func.
	/// </summary>
	internal class MessageHandler<TData> : InfinityMarshalByRefObject, IMessageHandler<TData> where TData : class
	{
		private IMessageHandler<TData> _handler = null;
		private Action<MessageData<TData>> _action = null;

		public MessageHandler(IMessageHandler<TData> handler)
		{
			if (handler == null)
			{
				throw new ArgumentNullException("handler");
			}
			_handler = handler;
		}

		public MessageHandler(Action<MessageData<TData>> action)
		{
            if (action == null)
			{
				throw new ArgumentNullException("action");
			}
			_action = action;
		}

		public void Process(MessageData<TData> data)
		{
			if (data == null) 
			{
				throw new ArgumentNullException("data");
			}

			// Each constructor sets only one of the two fields, so exactly one branch runs.
			if (_handler != null)
			{
				_handler.Process(data);
			}
			else if (_action != null)
			{
				_action(data);
			}
		}

		public Type GetHandlerType()
		{
			if (_handler != null)
			{
				return _handler.GetType();
			}
			else if (_action != null)
			{
				// A delegate to a static method has no Target, so in that case this returns null.
				return _action.Target?.GetType();
			}
			return null;
		}
	}
}
