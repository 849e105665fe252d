using System;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Log;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace Brimerel.QUASANIX.Framework.EventService
{
    /// <summary>
    /// An <see cref="IEventDispatcher"/> implementation that
    /// allows listeners to subscribe for specific <see cref="EventData"/> types
    /// and/or to subscribe for all <see cref="EventData"/> types.
    /// </summary>
    internal class EventDispatcher : InfinityMarshalByRefObject, IEventDispatcher
	{
        /// <summary>
        /// Clears all event listener subscriptions.
        /// </summary>
        public void Clear()
		{
			// Subscriptions made through either Subscribe or SubscribeAll are dropped; a listener
			// must subscribe again to receive events afterwards.
			_allTypeListenerMap.Clear();
			_listenerMap.Clear();
		}

		// Used by SubscribeAll.
		private List<IEventListener> _allTypeListenerMap = new List<IEventListener>();

		/// <summary>
		/// Maps an <see cref="EventData"/>
		/// type to a list of listeners for the type.
		/// </summary>
		private ConcurrentDictionary<Type, List<IEventListener>> _listenerMap = new ConcurrentDictionary<Type, List<IEventListener>>();

		// Subscribe for an EventData into the listeners Mapping Field
		private void Subscribe(Type type, IEventListener listener)
		{
			// validate parameters
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			if (listener == null)
			{
				throw new ArgumentNullException("listener");
			}

			// GetOrAdd may build a spare list that is thrown away when another thread adds the key
			// first; only the list stored in the map is locked and used.
			var typeListeners = _listenerMap.GetOrAdd(type, new List<IEventListener>());
			// Each per-type list is guarded by locking the list itself, and Publish takes the same
			// lock while copying it.
			lock (typeListeners)
			{
				// A listener already in the list is not added again, so subscribing twice still
				// gives one OnEvent call per event.
				if (!typeListeners.Contains(listener))
				{
					typeListeners.Add(listener);
				}
			}
		}

		// Unsubscribe for an EventData from the listeners Mapping Field
		private void Unsubscribe(Type type, IEventListener listener)
		{
			// validate parameters
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			if (listener == null)
			{
				throw new ArgumentNullException("listener");
			}

			List<IEventListener> typeListeners = null;
			// Unsubscribing from a type that was never subscribed is a no-op; the emptied list
			// stays in the map under its key.
			if (_listenerMap.TryGetValue(type, out typeListeners))
			{
				lock (typeListeners)
				{
					typeListeners.Remove(listener);
				}
			}
		}

        /// <summary>
		/// Subscribe the <see cref="IEventListener"/> to the event
		/// <see cref="EventData"/> index type.
		/// </summary>
		/// <param name="listener">The listener to execute code when the event is invoked.</param>
        /// <param name="types">The event type to be raised as to subscribe in Assembly.</param>
        public void Subscribe(IEventListener listener, params Type[] types)
		{
			// validate parameters
			if(types == null)
			{
				throw new ArgumentNullException ("types");
			}

			if(listener == null)
			{
				throw new ArgumentNullException ("listener");
			}

            // An empty types array subscribes to nothing. A null entry throws
            // ArgumentNullException, and the types before it stay subscribed.
            foreach (Type type in types)
            {
                Subscribe(type, listener);
            }
		}

        /// <summary>
        /// Unsubscribe the <see cref="IEventListener"/> to the event
        /// <see cref="EventData"/> index type.
        /// </summary>
        /// <param name="listener">The listener to execute code when the event is invoked.</param>
        /// <param name="types">The event type to be raised as to unsubscribe from Assembly.</param>
        public void Unsubscribe(IEventListener listener, params Type[] types)
        {
            // validate parameters
            if (types == null)
            {
                throw new ArgumentNullException("types");
            }

            if (listener == null)
            {
                throw new ArgumentNullException("listener");
            }

            foreach (Type type in types)
            {
                Unsubscribe(type, listener);
            }
        }

        /// <summary>
        /// Subscribe the <see cref="IEventListener"/> to
        /// all <see cref="EventData"/> types.
        /// </summary>
        /// <param name="listener">The listener to subscribe from all events</param>
        public void SubscribeAll(IEventListener listener)
		{
            // validate parameters
            if (listener == null)
			{
				throw new ArgumentNullException ("listener");
			}

			// The all-types list shares its lock with the copy taken in Publish, so a listener
			// added during a publish is only seen by later publishes.
			lock(_allTypeListenerMap)
			{
				// then add our event handler
				if(!_allTypeListenerMap.Contains(listener))
				{
					_allTypeListenerMap.Add(listener);
				}
			}
		}

        /// <summary>
        /// Unsubscribe the <see cref="IEventListener"/> from
        /// all <see cref="EventData"/> types.
        /// </summary>
        /// <param name="listener">The listener to unsubscribe from all events</param>
        public void UnsubscribeAll(IEventListener listener)
		{
            // validate parameters
            if (listener == null)
            {
                throw new ArgumentNullException ("listener");
            }

            lock(_allTypeListenerMap)
			{
				_allTypeListenerMap.Remove(listener);
			}

		    // remove from all individual event handlers
            Unsubscribe(listener, _listenerMap.Keys.ToArray());

		}

        /// <summary>
        /// Publish an <see cref="EventData"/> that will be received by
        /// listeners depending on the listener's subscription.
        /// </summary>
        /// <param name="eventData">The event to be raised</param>
        public void Publish(EventData eventData)
		{
            // validate parameters
            if (eventData == null)
			{
				throw new ArgumentNullException ("eventData");
			}

			// All-types listeners are notified first and type listeners after them. A listener in
			// both lists receives the event twice.
			Publish(eventData, _allTypeListenerMap);

			List<IEventListener> typeListeners = null;
			// Lookup is by the exact runtime type, so listeners registered for a base type of the
			// event are not notified.
			if (_listenerMap.TryGetValue(eventData.GetType(), out typeListeners))
			{
				Publish(eventData, typeListeners);
			}
		}

		private static void Publish(EventData eventData, List<IEventListener> listeners)
		{
		    IEventListener[] arrayListeners = null;

			lock (listeners)
            {
                // Listeners are copied under the lock and called outside it, so OnEvent may
                // subscribe or unsubscribe without deadlocking or altering the loop.
                arrayListeners = listeners.ToArray();
            }

            foreach (var eventListener in arrayListeners)
			{
				// An exception from one listener is logged and the remaining listeners are still
				// called.
				try
				{
					// Notify the listener of the event.
					eventListener.OnEvent(eventData);
				}
				catch(Exception ex)
				{
					Logger.LogError("EventDispatcherOnEventHandlerFailed", typeof(EventDispatcher).FullName, "EventListener.OnEvent Event Handler Threw Exception. Type={0}", ex, eventData.GetType());
				}
			}
		}

        /// <summary>
        /// Clear the map of registered handlers/listeners
        /// </summary>
        public virtual void Dispose()
        {
            // Clears the same maps as Clear; the instance stays usable and accepts new
            // subscriptions afterwards.
            _allTypeListenerMap.Clear();
            _listenerMap.Clear();
		}

	}//End class
}//End namespace
