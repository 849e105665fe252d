using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Brimerel.QUASANIX.Framework.Common;

namespace Brimerel.QUASANIX.Framework.MEF
{
	/// <summary>
	/// Gather Metadata For MessageHandlerAccess<TData> MEF Factory.
	/// </summary>
	internal class MEFParts
	{
		/// <summary>
		/// Metadata For Message Handler Interface Implementaion.
		/// </summary>
		[ImportMany(typeof(IMessageHandler<EventData>))]
		public List<Lazy<IMessageHandler<EventData>, IMessageHandlerMetadata>> MEFMetadataInterface_EventData = new List<Lazy<IMessageHandler<EventData>, IMessageHandlerMetadata>>();
		/// <summary>
		/// Metadata For Message Handler Method Implementaion.
		/// </summary>
		[ImportMany(typeof(Action<MessageData<EventData>>))]
		public List<Lazy<Action<MessageData<EventData>>, IMessageHandlerMetadata>> MEFMetadataFunc_EventData = new List<Lazy<Action<MessageData<EventData>>, IMessageHandlerMetadata>>();

		/// <summary>
		/// Metadata For Message Handler Interface Implementaion.
		/// </summary>
		[ImportMany(typeof(IMessageHandler<CommandData>))]
		public List<Lazy<IMessageHandler<CommandData>, IMessageHandlerMetadata>> MEFMetadataInterface_CommandData = new List<Lazy<IMessageHandler<CommandData>, IMessageHandlerMetadata>>();
		/// <summary>
		/// Metadata For Message Handler Method Implementaion.
		/// </summary>
		[ImportMany(typeof(Action<MessageData<CommandData>>))]
		public List<Lazy<Action<MessageData<CommandData>>, IMessageHandlerMetadata>> MEFMetadataFunc_CommandData = new List<Lazy<Action<MessageData<CommandData>>, IMessageHandlerMetadata>>();

		/// <summary>
		/// Metadata For Message Handler Interface Implementaion.
		/// </summary>
		[ImportMany(typeof(IMessageHandler<InstrumentData>))]
		public List<Lazy<IMessageHandler<InstrumentData>, IMessageHandlerMetadata>> MEFMetadataInterface_InstrumentData = new List<Lazy<IMessageHandler<InstrumentData>, IMessageHandlerMetadata>>();
		/// <summary>
		/// Metadata For Message Handler Method Implementaion.
		/// </summary>
		[ImportMany(typeof(Action<MessageData<InstrumentData>>))]
		public List<Lazy<Action<MessageData<InstrumentData>>, IMessageHandlerMetadata>> MEFMetadataFunc_InstrumentData = new List<Lazy<Action<MessageData<InstrumentData>>, IMessageHandlerMetadata>>();


		/// <summary>
		/// Metadata For Message Data Provider Method Implementaion.
		/// </summary>
		[ImportMany(typeof(Func<EventData>))]
		public List<Lazy<Func<EventData>, IDataProviderMetadata>> MEFMetadataFunc_DataProviders = new List<Lazy<Func<EventData>, IDataProviderMetadata>>();

        /// <summary>
        /// Create Metadata From All Method and Interface Implementations For Given TData.
        /// </summary>
        public List<MessageHandlerMetadata<TData>> GetMessageHandlerMetadata<TData>() where TData : class
		{
			// Class-based handlers come first and method-based ones are added after. Final
			// ordering is by priority in MessageHandlerAccess, not list order.
			var retVal = GetMetadataInterface<TData>();
			retVal.AddRange(GetMetadataFunc<TData>());
			return retVal;
		}


		/// <summary>
		/// Get Metadata For Message Handler Classes Decorated With MessageHandlerClassAttribute.
		/// </summary>
        public List<MessageHandlerMetadata<TData>> GetMetadataInterface<TData>() where TData : class
		{
			var retVal = new List<MessageHandlerMetadata<TData>>();
			// Only these three data types have import lists. Any other TData gets an empty list
			// rather than an error.
			if (typeof(TData) == typeof(EventData))
			{
				MEFMetadataInterface_EventData.ForEach(o =>
				{
					// Reading o.Value creates the part here, so constructor exceptions from
					// handler classes surface during MessageHandlerAccess initialization.
					retVal.Add(new MessageHandlerMetadata<TData>((IMessageHandler<TData>)o.Value, o.Metadata));
				});
				return retVal;
			}
			else if (typeof(TData) == typeof(CommandData))
			{
				MEFMetadataInterface_CommandData.ForEach(o =>
				{
					retVal.Add(new MessageHandlerMetadata<TData>((IMessageHandler<TData>)o.Value, o.Metadata));
				});
				return retVal;
			}
			else if (typeof(TData) == typeof(InstrumentData))
			{
				MEFMetadataInterface_InstrumentData.ForEach(o =>
				{
					retVal.Add(new MessageHandlerMetadata<TData>((IMessageHandler<TData>)o.Value, o.Metadata));
				});
				return retVal;
			}
			return retVal;
		}


		/// <summary>
		/// Get Metadata For Message Handler Methods Decorated With MessageHandlerMethodAttribute.
		/// </summary>
		public List<MessageHandlerMetadata<TData>> GetMetadataFunc<TData>() where TData : class
		{
			var retVal = new List<MessageHandlerMetadata<TData>>();
			// The same three data types as GetMetadataInterface. The casts hold because the TData
			// check matches each list's element type.
			if (typeof(TData) == typeof(EventData))
			{
				MEFMetadataFunc_EventData.ForEach(o =>
				{
					// o.Value creates the exported delegate, which for instance methods also
					// constructs the declaring part.
					retVal.Add(new MessageHandlerMetadata<TData>((Action<MessageData<TData>>)o.Value, o.Metadata));
				});
				return retVal;
			}
			else if (typeof(TData) == typeof(CommandData))
			{
				MEFMetadataFunc_CommandData.ForEach(o =>
				{
					retVal.Add(new MessageHandlerMetadata<TData>((Action<MessageData<TData>>)o.Value, o.Metadata));
				});
				return retVal;
			}
			else if (typeof(TData) == typeof(InstrumentData))
			{
				MEFMetadataFunc_InstrumentData.ForEach(o =>
				{
					// ToInstrument and FromInstrument handlers share this list. Which is which
					// comes only from the MessageType metadata.
					retVal.Add(new MessageHandlerMetadata<TData>((Action<MessageData<TData>>)o.Value, o.Metadata));
				});
				return retVal;
			}
			return retVal;
		}
	}
}
