using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.Log;
using Brimerel.QUASANIX.Framework.Exceptions;

namespace Brimerel.QUASANIX.Framework.MessageHandlers
{
	/// <summary>
	/// One instance per TData. All instances of the same TData share the static handler table,
	/// which is filled once on first construction.
	/// </summary>
	public sealed class MessageHandlerAccess<TData> : InfinityMarshalByRefObject, IMessageHandlerAccess<TData>, IDisposable where TData : class
	{
		/// <summary>
		/// Gives access to the IMessageHandlers.
		/// </summary>
		public MessageHandlerAccess()
		{
			// Every constructor call passes through here, but only the first call for this TData
			// does the work.
			Initialize();
		}

		/// <summary>
		/// Gets MessageHandlers From MEF
		/// </summary>
		private static void Initialize()
		{
			lock (_lockObject)
			{
				// If an earlier run threw, this flag stays false, so the next construction retries
				// the whole load.
				if (_initialized)
				{
					return;
				}

				// Create ClientTypeMsgHandlers for each MessageType
				foreach (var iter in Enum.GetValues(typeof(MessageType)))
				{
					MessageType msgType = (MessageType)iter;
					// Every MessageType gets an entry up front, so the indexer at line 155 never
					// misses on the message kind.
					_msgHandlers[msgType] = new ClientTypeMsgHandlers();
				}

				//Setup Message Handlers
				try
				{
					// Get MEF MessageHandlers
					List<MessageHandlerMetadata<TData>> messageHandlers = MEFFactory.MEFParts.GetMessageHandlerMetadata<TData>();
					// Put MessageHandlers into _msgHandlers Static Dictionary
					messageHandlers.ForEach(o => {
						foreach (Type t in o.Types)
						{
							// A handler tagged with several data types is added once under each of
							// them. A null ClientType files it in the default bucket.
							_msgHandlers[o.MessageType][o.ClientType][t].Add(o);
						}
					});
				}
				catch (Exception ex)
				{
					Logger.LogError("MessageHandlerAccessStaticConstructor", "Brimerel.QUASANIX.Framework.MessageHandlers.MessageHandlerAccess", "MessageHandlerAccess.StaticConstructor Invalid MethodHandler Attribute Definition.", ex);
					// Any failure while reading MEF parts ends up here, including
					// MEFFactory.Initialize not having been called first.
					throw new QUASANIXFrameworkException("Invalid MethodHandler Attribute Definition.", ex);
				}
				_initialized = true;
			}
		}

		/// <summary>
		/// For Each Client Type There Is A Dictionary Of MesageType To MessageHandlers
		/// </summary>
		private class ClientTypeMsgHandlers
		{
			/// <summary>
			/// MessageType To MessageHandlers For This ClientType
			/// </summary>
			private TypeMsgHandlerDictionary defaultMsgHandlers = new TypeMsgHandlerDictionary();
			/// <summary>
			/// Keyed by the runtime Type of the client, not by the client instance.
			/// </summary>
			private ConcurrentDictionary<Type, TypeMsgHandlerDictionary> _msgHandlers = new ConcurrentDictionary<Type, TypeMsgHandlerDictionary>();
			/// <summary>
			/// Get MessageType To MessageHandlers For Client Type
			/// </summary>
			public TypeMsgHandlerDictionary this[Type clientType]
			{
				get
				{
					// Looking up an unknown client type creates an empty entry and keeps it, so
					// repeated queries grow the table rather than failing.
					return (clientType == null) ? defaultMsgHandlers : _msgHandlers.GetOrAdd(clientType, new TypeMsgHandlerDictionary());
				}
			}

			/// <summary>
			/// Return MessageType To MessageHandlers For Client Type
			/// </summary>
			public List<Type> GetMessageTypes(Type clientType)
			{
				// Reports only the data types already stored for this client type, including empty
				// sets left behind by earlier lookups.
				return this[clientType].GetMessageTypes();
			}

			public ClientTypeMsgHandlers()
			{
			}
		}

		/// <summary>
		/// MessageType To Message Handler Dictionary.
		/// Multiple message Handlers can be attached to the same MessageType.
		/// </summary>
		internal class TypeMsgHandlerDictionary
		{
			/// <summary>
			/// A Collection Of Message Handlers ordered by ExecutionPriority.
			/// </summary>
			private ConcurrentDictionary<Type, SortedSet<MessageHandlerMetadata<TData>>> _msgHandlers = new ConcurrentDictionary<Type, SortedSet<MessageHandlerMetadata<TData>>>();
			/// <summary>
			/// Equal priorities never compare as 0, so SortedSet keeps every handler. The same
			/// handler added twice is also kept twice.
			/// </summary>
			private static IComparer<MessageHandlerMetadata<TData>> _comparer = new MessageHandlerMetadataComparer();
			/// <summary>
			/// Get MessageType To MessageHandlers For Client.
			/// </summary>
			public SortedSet<MessageHandlerMetadata<TData>> this[Type type]
			{
				get
				{
					// Uses GetOrAdd, so a query for a data type with no handlers returns an empty
					// set instead of null.
					return _msgHandlers.GetOrAdd(type, new SortedSet<MessageHandlerMetadata<TData>>(_comparer));
				}
			}

			public List<Type> GetMessageTypes()
			{
				return _msgHandlers.Keys.ToList();
			}
		}


		/// <summary>
		/// Compare Message Handlers For Sorting.
		/// </summary>
		private class MessageHandlerMetadataComparer : IComparer<MessageHandlerMetadata<TData>>
		{
			/// <summary>
			/// Sorts from highest to lowest priority, because y is subtracted from x. For example,
			/// priorities 10 and 5 give -5, so 10 comes first.
			/// </summary>
			public int Compare(MessageHandlerMetadata<TData> x, MessageHandlerMetadata<TData> y)
			{
				//NOTE: Don't return 0 when x.ExecutionPriority == y.ExecutionPriority
				//	    As shown in SortedSet Documentation Comparer Will Use CompareTo As Equality Check and Won't Add.
				//		Descending Order, So We Subtract Y-X
				return (y.ExecutionPriority == x.ExecutionPriority) ? 1 : y.ExecutionPriority - x.ExecutionPriority;
			}
		}

		/// <summary>
		/// Get IMessageHandler For MessageType, Type, Client from static Dictionary of IMessageHandlers.
		/// </summary>
		public List<IMessageHandler<TData>> GetMessageHandlers(MessageType msgType, Type type, ClientType clientType)
		{
			if (type == null)
			{
				throw new ArgumentNullException(nameof(type));
			}
			// A null client selects the default bucket, which holds only handlers registered
			// without a ClientType.
			Type actualClientType = clientType?.GetType();
			// Returns a copy of the list in priority order, so callers can change it without
			// touching the shared set.
			return _msgHandlers[msgType][actualClientType][type].ToList<IMessageHandler<TData>>();
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// For Each Client Type There Is A Dictionary Of MesageType To MessageHandlers
		/// </summary>
		private static Dictionary<MessageType, ClientTypeMsgHandlers> _msgHandlers = new Dictionary<MessageType, ClientTypeMsgHandlers>();
		private static bool _initialized = false;
		private static object _lockObject = new object();

		public static List<Type> GetMessageTypes(MessageType msgType, Type clientType)
		{
			if (_msgHandlers.ContainsKey(msgType))
            {
                // Pass the client Type itself here, not a ClientType instance. A null value
                // selects the default bucket.
                return _msgHandlers[msgType][clientType].GetMessageTypes();
			}
			return new List<Type>();
		}
	}
}
