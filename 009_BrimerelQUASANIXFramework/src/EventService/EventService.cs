using System;

using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.MessageQueue;

namespace Brimerel.QUASANIX.Framework.EventService
{
    /// <summary>
    /// An <see cref="IEventService"/> implementation that
    /// allows listeners to subscribe for specific <see cref="EventData"/> types
    /// and/or to subscribe for all <see cref="EventData"/> types.
    /// </summary>
    /// <seealso cref="Brimerel.QUASANIX.Framework.EventService.EventDispatcher" />
    /// <seealso cref="Brimerel.QUASANIX.Framework.EventService.IEventService" />
    internal sealed class EventService : InfinityMarshalByRefObject, IEventService
    {
        /// <summary>
        /// Every service gets its own dispatcher, so subscriptions are never shared between
        /// EventService instances.
        /// </summary>
        IEventDispatcher _eventDispatcher = new EventDispatcher();
        IMessageProcessor<EventData> _messageProcessor = null;

        public EventService(IMessageProcessor<EventData> messageProcessor)
        {
            _messageProcessor = messageProcessor;
        }
        /// <summary>
        /// Clears all event listener subscriptions.
        /// </summary>
        public void Clear()
        {
            _eventDispatcher.Clear();
        }

        /// <summary>
        /// Publish an <see cref="EventData"/> that will be received by
        /// listeners depending on the listener's subscription.
        /// </summary>
        /// <param name="eventData">The event to be raised</param>
        public void Publish(EventData eventData)
        {
            // Local listeners are notified before the message processor receives the event. A
            // processor passed as null makes this throw after the local delivery.
            _eventDispatcher.Publish(eventData);
            _messageProcessor.Process(MessageType.EventService, eventData, null);
        }

        /// <summary>
        /// Subscribe the <see cref="IEventListener"/> to the event
        /// <see cref="EventData"/> index type.
        /// </summary>
        /// <param name="listener">The listener to execute code when the event is invoked.</param>
        /// <param name="types">The event type to be raised as to subscribe in Assembly.</param>
        public void Subscribe(IEventListener listener, params Type[] types)
        {
            _eventDispatcher.Subscribe(listener, types);
        }

        /// <summary>
        /// Subscribe the <see cref="IEventListener"/> to
        /// all <see cref="EventData"/> types.
        /// </summary>
        /// <param name="listener">The listener to subscribe from all events</param>
        public void SubscribeAll(IEventListener listener)
        {
            _eventDispatcher.SubscribeAll(listener);
        }

        /// <summary>
        /// Unsubscribe the <see cref="IEventListener"/> to the event
        /// <see cref="EventData"/> index type.
        /// </summary>
        /// <param name="listener">The listener to execute code when the event is invoked.</param>
        /// <param name="types">The event type to be raised as to unsubscribe from Assembly.</param>
        public void Unsubscribe(IEventListener listener, params Type[] types)
        {
            _eventDispatcher.Unsubscribe(listener, types);
        }

        /// <summary>
        /// Unsubscribe the <see cref="IEventListener"/> from
        /// all <see cref="EventData"/> types.
        /// </summary>
        /// <param name="listener">The listener to unsubscribe from all events</param>
        public void UnsubscribeAll(IEventListener listener)
        {
            _eventDispatcher.UnsubscribeAll(listener);
        }

        public void Dispose()
        {
        // Clears the local subscriptions only; the message processor is not disposed here.
        _eventDispatcher.Dispose();
        }
    }//End class
}//End namespace
