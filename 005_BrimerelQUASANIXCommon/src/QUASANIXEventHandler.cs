/*
 * Generic base for event handlers in which each closed type T keeps one shared instance, the one
 * most recently constructed, plus a list of registered targets. The static Register and Unregister
 * methods edit that list. CallBack passes event data either to a bare action or to every
 * registered target.
 */
using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.MEF;

namespace Brimerel.QUASANIX.Common
{
    public abstract class QUASANIXEventHandler<T>
    {
        protected List<T> Handles;
        protected T Handle
        {
            get
            {
                // First registered target, or default(T) when none are registered.
                return Handles.Count >= 1 ? Handles[0] : default(T);
            }
        }


        /// <summary>
        /// An instance must be constructed first, since Instance starts null; the list accepts
        /// duplicates, so a target added twice is called twice.
        /// </summary>
        public static void Register(T obj)
        {
            QUASANIXEventHandler<T>.Instance.Handles.Add(obj);
        }

        public static void Unregister(T obj)
        {
            QUASANIXEventHandler<T>.Instance.Handles.Remove(obj);
        }

        public static void Unregister()
        {
            QUASANIXEventHandler<T>.Instance.Handles.Clear();
        }

        protected static QUASANIXEventHandler<T> Instance { get; set; }

        public QUASANIXEventHandler()
        {
            QUASANIXEventHandler<T>.Instance = this;
            this.Handles = new List<T>(1);
        }

        protected void CallBack<TEventData>(MessageData<EventData> msgData, Action<TEventData> action) where TEventData : EventData
        {
            if (action != null && msgData != null)
            {
                action(msgData.GetData<TEventData>());
            }
        }

        protected void CallBack<TEventData>(MessageData<EventData> msgData, Action<T, TEventData> action) where TEventData : EventData
        {
            if (action != null && msgData != null)
            {
                foreach(T obj in Handles)
                {
                    action(obj, msgData.GetData<TEventData>());
                }
            }
        }
    }
}
