using System.Collections.Generic;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public static class QueueUtilities
    {
        // Entries at the front of the queue are dequeued
        // until at most trim_size entries remain
        public static void TrimQueue<T>(Queue<T> queue, int trim_size = 1)
        {
            while (queue.Count > trim_size)
            {
                queue.Dequeue();
            }
        }
    }
}
