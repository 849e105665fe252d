using System;

namespace Brimerel.QUASANIX.Framework.MEF
{
	/// <summary>
	/// Take An Instrument Message And Turn Into MessageData<MessageData> For Sending To Clients.
	/// </summary>
	public class MessageData<TData> where TData : class
	{
		/// <summary>
		/// Used only by the public constructor. Data is replaced right away, so instances never
		/// hold null Data.
		/// </summary>
		private MessageData(MessageType messageType)
		{
			MessageType = messageType;
			Data = default(TData);
		}

		public MessageData(MessageType messageType, TData data) : this(messageType)
		{
			// Null data is rejected so that handlers can rely on Data being present.
			if (data == null)
			{	
				throw new ArgumentNullException("data");
			}
			Data = data;
		}

		/// <summary>
		/// Original MessageType (DataMessageType, CommandMessageType, InstrumentMessageType).
		/// </summary>
		public MessageType MessageType { get; private set; }

		/// <summary>
		/// Original Data  (DataMessageType, CommandMessageType, InstrumentMessageType).
		/// </summary>
		public TData Data { get; private set; }

		public T GetData<T>() where T : class, TData
		{
            // Returns null when Data is not a T rather than throwing. Callers must check the
            // result.
            return Data as T;
		}
	}
}
