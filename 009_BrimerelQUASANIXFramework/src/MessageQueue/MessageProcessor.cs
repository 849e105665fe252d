/*
 * Dispatches one message to every handler the injected IMessageHandlerAccess returns for its
 * message type, the runtime type of the data and the client type. Each handler gets its own
 * MessageData wrapper and its own try/catch, so a handler that throws is logged and the rest still
 * run. Dispose passes straight through to the handler access, so this processor takes over its
 * disposal.
 */
using System;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Log;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.MessageHandlers;

namespace Brimerel.QUASANIX.Framework.MessageQueue
{
    public class MessageProcessor<TData> : InfinityMarshalByRefObject, IMessageProcessor<TData>, IDisposable where TData : class
    {
        public MessageProcessor(IMessageHandlerAccess<TData> messageHandlerAccess)
        {
            if (messageHandlerAccess == null)
            {
                throw new ArgumentNullException("messageHandlerAccess");
            }

            _messageHandlerAccess = messageHandlerAccess;
        }

        public void Process(MessageType messageType, TData data, ClientType clientType)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Handlers are chosen by data.GetType(), the runtime type, so a derived data class can
            // match handlers that its declared TData would not.
            var messageHandlers = _messageHandlerAccess.GetMessageHandlers(messageType, data.GetType(), clientType);

            messageHandlers.ForEach(o =>
                {
                    try
                    {
                        o.Process(new MessageData<TData>(messageType, data));
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and not rethrown, so Process returns normally
                        // even when every handler fails.
                        Logger.LogError("MessageProcessorProcessHandlerFailed", "Brimerel.QUASANIX.Framework.MessageQueue.MessageProcessor", "MessageProcessor.Process Handler Threw Exception. MessageType={0} Type={1}", ex, messageType, data.GetType());
                    }
                });
        }

        public void Dispose()
        {
            _messageHandlerAccess.Dispose();
        }

        #region Private Member Fields

        private IMessageHandlerAccess<TData> _messageHandlerAccess;

        #endregion Private Member Fields
    }
}
