using System;
using System.Threading;
using System.Collections;
using Brimerel.QUASANIX.Framework.Common;
using System.Collections.Generic;

namespace Brimerel.QUASANIX.Framework.MessageQueue
{
    /// <summary>
    /// The fixed size queue.
    /// </summary>
    /// <typeparam name="T">
    /// The type of object stored in the queue.
    /// </typeparam>
    public class FixedSizeQueue<T> : InfinityMarshalByRefObject, IDisposable where T : class
    {
        /// <summary>
        /// Capacity is tracked by two semaphores, not by the queue: handlesAddition counts free
        /// slots and handlesRemoval counts queued items. Each enqueue moves one count from the
        /// first to the second, and each dequeue moves it back.
        /// </summary>
        private readonly Queue<QueueItem> queue;
        private readonly ManualResetEvent stopEvent;
        private readonly WaitHandle[] handlesRemoval;
        private readonly WaitHandle[] handlesAddition;

        /// <summary>
        /// The stop event is at index 0 in both arrays, so WaitAny reports shutdown before a free
        /// slot or an item when both are signalled.
        /// </summary>
        private const int StopperIndex = 0;
        private const int SemaphoreIndex = 1;

        private bool disposed;

        public string Name { get; set; }

        private int _maxSize = 0;
        /// <summary>
        /// limit is both the initial and the maximum count of the semaphores; it must be positive
        /// or the Semaphore constructor throws.
        /// </summary>
        public FixedSizeQueue(int limit)
        {
            _maxSize = limit;
            queue = new Queue<QueueItem>(limit);
            stopEvent = new ManualResetEvent(false);

            handlesRemoval = new WaitHandle[2];
            handlesRemoval[StopperIndex] = stopEvent;
            handlesRemoval[SemaphoreIndex] = new Semaphore(0, limit);

            handlesAddition = new WaitHandle[2];
            handlesAddition[StopperIndex] = stopEvent;
            handlesAddition[SemaphoreIndex] = new Semaphore(limit, limit);

            disposed = false;
        }

        #region Destruction
        public void Dispose()
        {
            if (!disposed)
            {
                Shutdown();

                // The stop event is shared by both arrays, so it is closed once, through
                // handlesRemoval.
                if (handlesRemoval[StopperIndex] != null)
                {
                    handlesRemoval[StopperIndex].Close();
                    handlesRemoval[SemaphoreIndex].Close();
                }
                if (handlesAddition[StopperIndex] != null)
                {
                    handlesAddition[SemaphoreIndex].Close();
                }

                disposed = true;
                System.GC.SuppressFinalize(this);
            }
        }
        #endregion

        /// <summary>
        /// This is a "blocking" queue in that the Enqueue will block
        /// when it is full and the dequeue will return false
        /// (meaning the queue is empty) until something is added.
        /// Our "Ready" condition is then met.
        /// 
        /// The main purpose of this is so we block the GUI thread until
        /// the clientThread has acquired the next image row...this limits
        /// the number of frames passed to the GUI and stops memory hungary
        /// acquisitions from crashing the app...
        /// 
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <returns>
        /// Returns true if success
        /// </returns>
        public bool Enqueue(T data, bool wait)
        {
            // Build the object up front
            QueueItem newItem = new QueueItem(data);

            // With wait false the timeout is 0, so a full queue returns false at once instead of
            // blocking.
            switch (WaitHandle.WaitAny(handlesAddition, wait ? -1 : 0, true))
            {
                // Someone called shutdown
                case StopperIndex:
                    return false;

                // Should be the space signal then. Queue the object and
                // signal the other event so a waiting receive wakes up
                case SemaphoreIndex:
                    // The item-count semaphore is released inside the lock, so a consumer woken by
                    // it always finds the item already queued.
                    lock (queue)
                    {
                        queue.Enqueue(newItem);
                        ((Semaphore)handlesRemoval[SemaphoreIndex]).Release();
                    }
                    return true;

                // The WAIT_TIMEOUT constant
                case WaitHandle.WaitTimeout:
                    System.Diagnostics.Debug.Print("QUASANIXMessageQueue:Send(ref QJob, false) - Timed out");
                    return false;
            }

            // If we got here then the wait up above returned an invalid value
            System.Diagnostics.Debug.Fail("Send failed");
            return false;
        }

        /// <summary>
        /// This is the queue receive function. This returns true if a valid item is
        /// received and false if the queue is empty (aka Ready condition has failed).
        /// The out parameter data is the dequeued item (null if empty).
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="wait">
        /// The wait.
        /// </param>
        /// <returns>
        /// Returns true if success
        /// </returns>
        public bool Dequeue(out T data, bool wait)
        {
            return Dequeue(out data, wait ? -1 : 0);
        }

        /// <summary>
        /// waitTime is in milliseconds; -1 waits indefinitely and 0 polls.
        /// </summary>
        public bool Dequeue(out T data, int waitTime)
        {
            data = null;
            switch (WaitHandle.WaitAny(handlesRemoval, waitTime, true))
            {
                // Shutdown was called...
                case StopperIndex:
                    return false;

                // First remove something time to release some space
                case SemaphoreIndex:
                    // The slot is released only after removal, so a producer never gets a slot
                    // before the space is actually free.
                    lock (queue)
                    {
                        QueueItem dataItem = queue.Dequeue();
                        data = dataItem.Data;
                        ((Semaphore)handlesAddition[SemaphoreIndex]).Release();
                    }
                    return true;

                // Wait handle timeout
                case WaitHandle.WaitTimeout:
                    return false;
            }

            // If we got here then the wait up above returned an invalid value
            System.Diagnostics.Debug.Fail("Receive failed");
            return false;
        }

        /// <summary>
        /// Removes all queued items and makes the queue usable again.
        /// </summary>
        public void Clear()
        {
            // Shutdown drains the items and leaves the stop event set; resetting it here makes the
            // queue accept work again.
            Shutdown();

            stopEvent.Reset();
        }

        /// <summary>
        /// The shutdown.
        /// </summary>
        public void Shutdown()
        {
            // Do this to unblock the queue functions
            stopEvent.Set();

            // Each successful zero-timeout wait takes one item count, so exactly the queued items
            // are removed and their slots returned.
            while (handlesRemoval[SemaphoreIndex].WaitOne(0, true))
            {
                lock (queue)
                {
                    queue.Dequeue();
                    ((Semaphore)handlesAddition[SemaphoreIndex]).Release();
                }
            }
        }

        private class QueueItem
        {
            public QueueItem(T data)
            {
                this.Data = data;
            }
            public T Data { get; set; }
        }
    }
}
