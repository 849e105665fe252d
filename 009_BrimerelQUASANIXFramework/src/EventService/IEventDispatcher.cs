/*
 * Declares a disposable dispatcher that publishes EventData to IEventListener subscribers, who
 * register for specific listed Types or for all events.
 */
using System;

namespace Brimerel.QUASANIX.Framework.EventService
{
    public interface IEventDispatcher : IDisposable
    {
        void Clear();
        void Publish(Brimerel.QUASANIX.Framework.Common.EventData eventData);
        /// <summary>
        /// The params array lets callers register several types in one call.
        /// </summary>
        void Subscribe(IEventListener listener, params Type[] types);
        void SubscribeAll(IEventListener listener);
        void Unsubscribe(IEventListener listener, params Type[] types);
        void UnsubscribeAll(IEventListener listener);
    }
}
