/*
 * Turns a one-way command channel into blocking request/reply calls. ProcessCommand registers an
 * AutoResetEvent under the command's ID, sends the command and waits. ProcessEventData receives
 * incoming events, matches RequestingCommandID against the waiting commands, stores the reply and
 * signals the waiter. The waiting thread and the delivering thread share both concurrent
 * dictionaries. Clean wakes every waiter without a reply.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.Log;

namespace Brimerel.QUASANIX.Framework.WCF.Client
{
    internal class QUASANIXClientSync
    {
        private ITNGCommClient _quasanixCommClient;
        private ConcurrentDictionary<Guid, AutoResetEvent> _cmdIDEvent = new ConcurrentDictionary<Guid, AutoResetEvent>();
        private ConcurrentDictionary<Guid, EventData> _cmdIDEventData = new ConcurrentDictionary<Guid, EventData>();

        public QUASANIXClientSync(ITNGCommClient quasanixCommClient)
        {
            _quasanixCommClient = quasanixCommClient;
        }

        public bool ProcessEventData(EventData eventData)
        {
            AutoResetEvent are;
            // TryRemove lets only one reply claim a waiter. A duplicate reply for the same ID
            // returns false and is left to the caller.
            if (_cmdIDEvent.TryRemove(eventData.RequestingCommandID, out are))
            {
                // The reply is stored before Set so that the woken waiter already finds it.
                _cmdIDEventData[eventData.RequestingCommandID] = eventData;
                are.Set();
                return true;
            }
            return false;
        }

        public T ProcessCommand<T>(CommandData command, int millisecondsTimeout = 15000) where T : EventData
        {
            AutoResetEvent are = new AutoResetEvent(false);
            // The waiter is registered before the command is sent. A reply that arrives before
            // WaitOne still finds it, the event stays signalled, and WaitOne then returns at once.
            _cmdIDEvent[command.CommandID] = are;

            _quasanixCommClient.SendCommand(command);
            if (!are.WaitOne(millisecondsTimeout))
            {
                // Unregistered, so a late reply reaches the data store and queue like any event.
                _cmdIDEvent.TryRemove(command.CommandID, out _);
                Logger.LogError("ProcessCommandTimedOut", "Brimerel.QUASANIX.Framework.WCF.Client.QUASANIXClientSync", "ProcessCommand timed out for command '{0}'", null, command.GetType().Name);
            }

            EventData foundEventData;
            // This is checked even after a timeout, because a reply that claimed the waiter just
            // before the TryRemove above is still stored here. A reply of another type is removed
            // and null is returned.
            if (_cmdIDEventData.TryRemove(command.CommandID, out foundEventData))
            {
                if (foundEventData is T)
                {
                    return foundEventData as T;
                }
            }
            return default(T);
        }

        public async Task<T> ProcessCommandAsync<T>(CommandData command, int millisecondsTimeout = 15000) where T : EventData
        {
            return await Task.Run(() => ProcessCommand<T>(command, millisecondsTimeout)).ConfigureAwait(false);
        }

        public void Clean()
        {
            // Replies are cleared before the waiters are woken, so every woken ProcessCommand
            // finds nothing and returns null.
            _cmdIDEventData.Clear();

            var waitingEvents = _cmdIDEvent.ToArray();
            _cmdIDEvent.Clear();

            foreach (var he in waitingEvents)
            {
                he.Value.Set();
            }
        }
    }
}
