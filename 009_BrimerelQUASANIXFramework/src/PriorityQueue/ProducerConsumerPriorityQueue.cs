/*
 * A two-lane producer/consumer collection. TryAdd asks an IPriorityCalculator which lane an item
 * joins. TryTake alternates between the lanes, so priority items are favoured while general items
 * still get turns. Enumeration, ToArray, CopyTo and Count all read the priority lane first and
 * then the general lane. Implementing IProducerConsumerCollection lets MessageQueue wrap it in a
 * BlockingCollection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.QUASANIX.Framework.PriorityQueue
{
    internal class ProducerConsumerPriorityQueue<T> : IProducerConsumerCollection<T>
    {
        private const int NoOfPriorityItems = 100;
        private const int NoOfGeneralItems = 1;

        private IPriorityCalculator<T> _priorityCalculator = null;       
        private ConcurrentQueue<T> _priorityQueue = new ConcurrentQueue<T>();
        private ConcurrentQueue<T> _generalQueue = new ConcurrentQueue<T>();
        private int _noOfPriorityItems = NoOfPriorityItems;
        private int _noOfGeneralItems = NoOfGeneralItems;
        private int _noOfPriorityItemsProcessed = 0;
        private int _noOfGeneralItemsProcessed = 0;
        /// <summary>
        /// Starts on the priority lane, with both turn counters at zero.
        /// </summary>
        private bool _processingPriorityQueue = true;

        public ProducerConsumerPriorityQueue(IPriorityCalculator<T> priorityCalculator, int noOfPriorityItems = NoOfPriorityItems, int noOfGeneralItems = NoOfGeneralItems)
        {
            if (priorityCalculator == null)
            {
                throw new ArgumentNullException("priority");
            }

            _priorityCalculator = priorityCalculator;
            // A limit of zero or less falls back to the default, so neither lane gets a zero
            // quota.
            _noOfPriorityItems = (noOfPriorityItems > 0) ? noOfPriorityItems : NoOfPriorityItems;
            _noOfGeneralItems = (noOfGeneralItems > 0) ? noOfGeneralItems : NoOfGeneralItems;         
        }
        
        public bool TryAdd(T item)
        {
            // A null item throws instead of returning false, and every other item is accepted:
            // both lanes are unbounded, so the result is true for every non-null item.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (_priorityCalculator.HasPriority(item))
            {
                _priorityQueue.Enqueue(item);
            }
            else
            {
                _generalQueue.Enqueue(item);
            }

            return true;
        }

        public bool TryTake(out T item)
        {
            // Switches lanes when the current lane is empty, or when it has gone past its quota
            // while the other lane has work. The counter is checked before it is raised, so with
            // limits 100 and 1 and both lanes busy, the priority lane gives 101 items in a row and
            // then the general lane gives 2. When both lanes are empty, the flag flips on each
            // call.
            if (_processingPriorityQueue && _priorityQueue.IsEmpty ||
                !_processingPriorityQueue && _generalQueue.IsEmpty ||
                _processingPriorityQueue && _noOfPriorityItemsProcessed > _noOfPriorityItems && !_generalQueue.IsEmpty ||
                !_processingPriorityQueue && _noOfGeneralItemsProcessed > _noOfGeneralItems && !_priorityQueue.IsEmpty)
            {
                _noOfPriorityItemsProcessed = 0;
                _noOfGeneralItemsProcessed = 0;
                _processingPriorityQueue = !_processingPriorityQueue;
            }

            if (_processingPriorityQueue)
            {
                // The counter goes up even if the dequeue below finds nothing.
                _noOfPriorityItemsProcessed++;
                return _priorityQueue.TryDequeue(out item);
            }

            _noOfGeneralItemsProcessed++;
            return _generalQueue.TryDequeue(out item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Lane order, which is not the order TryTake hands items out.
            foreach(T item in _priorityQueue)
            {
                yield return item;
            }

            foreach (T item in _generalQueue)
            {
                yield return item;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public T[] ToArray()
        {
            // A snapshot made by LINQ ToList over the enumerator above.
            return this.ToList().ToArray();
        }

        public void CopyTo(T[] array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            
            this.ToList().CopyTo(array, index);
        }

        public void CopyTo(Array array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            ((System.Collections.ICollection)this.ToList()).CopyTo(array, index);
        }

        public int Count
        {
            get
            {
                // The two counts are read one after the other, not as one snapshot.
                return _priorityQueue.Count + _generalQueue.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public object SyncRoot
        {
            get
            {
                // Callers cannot synchronize through SyncRoot; it always throws.
                throw new NotSupportedException();
            }
        }
    }
}
