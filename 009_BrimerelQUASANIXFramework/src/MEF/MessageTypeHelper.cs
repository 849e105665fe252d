using System;

using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.MEF;

namespace Brimerel.QUASANIX.Framework.MEF
{
	/// <summary>
	/// Denote Consumed MessageType.
	/// </summary>
	public enum MessageType
	{
		//To Client Messages, Consumed By MonitorViewModelBase
		ToClient = 0,
		//From Device Client Messages, Consumed By InstrumentClientService
		FromClient = 10,
        //To Device Messages, Consumed By TestInstrument.DataAcquisition.Services.BaseDataAcq.
		ToInstrument = 20,
        //From Device Messages, Consumed By TestInstrument.DataAcquisition.Services.BaseDataAcq.
		FromInstrument = 30,
		//From Server Messages, Consumed By TestInstrument.MainService.<Device>.InstrumentServer.
		FromServer = 40,
        //Event Service Messages, Consumed By TestInstrument.MainService.<Device>.InstrumentServer.
        EventService = 50,
        //Client Commands Handled In The Server As They Arrive; Same Value As FromClient, So The From-Client Queue Reaches These Handlers.
        Direct = FromClient,
	}

	/// <summary>
	/// Utility Helper For Dealing With Message Handlers.
	/// </summary>
	public static class MessageTypeHelper
	{
		/// <summary>
		/// Gives the export contract for class handlers. Its data type must match the MEFParts
		/// import list for that message kind.
		/// </summary>
		public static Type GetMessageHandlerType(MessageType msgType)
		{
			switch (msgType)
			{
				case MessageType.ToClient: return typeof(IMessageHandler<EventData>);
				case MessageType.FromClient: return typeof(IMessageHandler<CommandData>);
				case MessageType.ToInstrument: return typeof(IMessageHandler<InstrumentData>);
				// ToInstrument and FromInstrument share a contract. Only the MessageType metadata
				// tells them apart.
				case MessageType.FromInstrument: return typeof(IMessageHandler<InstrumentData>);
				case MessageType.FromServer: return typeof(IMessageHandler<EventData>);
                case MessageType.EventService: return typeof(IMessageHandler<EventData>);
			}
			// Reached for undefined enum values. A null contract type makes the attribute unusable
			// at composition.
			return null;
		}

		/// <summary>
		/// The counterpart for method handlers. It must map each message kind to the same data type
		/// as GetMessageHandlerType.
		/// </summary>
		public static Type GetMessageDataActionType(MessageType msgType)
		{
			switch (msgType)
			{
				case MessageType.ToClient: return typeof(Action<MessageData<EventData>>);
				case MessageType.FromClient: return typeof(Action<MessageData<CommandData>>);
				case MessageType.ToInstrument: return typeof(Action<MessageData<InstrumentData>>);
				case MessageType.FromInstrument: return typeof(Action<MessageData<InstrumentData>>);
				case MessageType.FromServer: return typeof(Action<MessageData<EventData>>);
                case MessageType.EventService: return typeof(Action<MessageData<EventData>>);
			}
			return null;
		}
	}
}
