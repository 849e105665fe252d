/*
 * Runs one queue per message type and hands each added item to an IMessageProcessor on one
 * dedicated background thread. Add wraps the data and its ClientType in a MessageItem and puts it
 * into a BlockingCollection. That collection wraps either a FIFO ConcurrentQueue or a
 * ProducerConsumerPriorityQueue, chosen at construction. ProcessQueue blocks on the collection and
 * calls ProcessMessage, which raises PreProcessMessage, runs the processor and then raises
 * PostProcessMessage. Clear and Dispose swap in a fresh collection and cancel the shared
 * CancellationTokenSource, which knocks the consumer out of its wait so it either moves to the new
 * collection or exits.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Brimerel.QUASANIX.Framework.Common;
using Brimerel.QUASANIX.Framework.EventService;
using Brimerel.QUASANIX.Framework.Log;
using Brimerel.QUASANIX.Framework.MEF;
using Brimerel.QUASANIX.Framework.PriorityQueue;

namespace Brimerel.QUASANIX.Framework.MessageQueue
{
    internal sealed class MessageQueue<TData> : InfinityMarshalByRefObject, IMessageQueue<TData>, Brimerel.QUASANIX.Framework.Diagnostics.IMessageQueueDiag<TData> where TData : class
    {
        /// <summary>
        /// Both events start with an empty handler, so ProcessMessage can raise them without a null
        /// check.
        /// </summary>
        public event ProcessMessageEventHandler<TData> PreProcessMessage = new ProcessMessageEventHandler<TData>((e, o) => { });

        public event ProcessMessageEventHandler<TData> PostProcessMessage = new ProcessMessageEventHandler<TData>((e, o) => { });

        /// <summary>
        /// _queue is the store underneath _collection. Clear and Dispose replace the two together,
        /// and the consumer reads _collection afresh on every TryTake call.
        /// </summary>
        private IProducerConsumerCollection<MessageItem> _queue;
        private BlockingCollection<MessageItem> _collection;
        private MessageType _messageType;
        private IMessageProcessor<TData> _messageProcessor;
        private IEventService _eventService;
        private bool _usePriorityQueue;
        /// <summary>
        /// Shared by Add and the consumer thread: cancelling it aborts a blocked TryTake. Clear
        /// replaces it after cancelling; Dispose only cancels it.
        /// </summary>
        private CancellationTokenSource _cancellationToken = new CancellationTokenSource();
        private bool _stopRequested = false;
        private Thread _thread = null;

        public MessageQueue(MessageType messageType,
                            IMessageProcessor<TData> messageProcessor,
                            IEventService eventService,
                            bool usePriorityQueue = false)
        {
            if (messageProcessor == null)
            {
                throw new ArgumentNullException("messageProcessor");
            }

            if (eventService == null)
            {
                throw new ArgumentNullException("eventService");
            }

            _messageType = messageType;
            _usePriorityQueue = usePriorityQueue;
            // In priority mode, BaseData items with BypassMessageQueue set go to the priority
            // lane, with 100 and 1 passed as the per-turn limits for the priority and general
            // lanes.
            _queue = (!_usePriorityQueue) ? (new ConcurrentQueue<MessageItem>()) as IProducerConsumerCollection<MessageItem> :
                                            (new ProducerConsumerPriorityQueue<MessageItem>(new PriorityCalculator(), 100, 1)) as IProducerConsumerCollection<MessageItem>;
            // No bound is given, so Add never waits for space.
            _collection = new BlockingCollection<MessageItem>(_queue);
            _messageProcessor = messageProcessor;
            _eventService = eventService;
            
            // A background thread does not keep the process alive. It runs ProcessQueue from
            // construction until Dispose sets _stopRequested.
            _thread = new Thread(new ThreadStart(ProcessQueue));
            _thread.Name = "MessageQueue"+messageType.ToString();
            _thread.IsBackground = true;
            _thread.Start();

        }

        public MessageType MessageType
        {
            get
            {
                return _messageType;
            }
        }

        public int Count
        {
            // Reads whichever collection is current, so right after Clear this reports the new,
            // empty one.
            get { return _collection.Count; }
        }

        private class PriorityCalculator : IPriorityCalculator<MessageItem>
        {
            /// <summary>
            /// An item has priority only if it is a BaseData with BypassMessageQueue set; any other
            /// TData goes to the general lane.
            /// </summary>
            public bool HasPriority(MessageItem t)
            {
                var baseData = t.Data as Brimerel.QUASANIX.Framework.Common.BaseData;
                return baseData != null && baseData.BypassMessageQueue;
            }
        }

        public void Add(TData data, ClientType clientType)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            try
            {
                MessageItem messageItem = new MessageItem(data, clientType);
                // Add throws ArgumentNullException for null data, outside the try block. Other
                // exceptions besides OperationCanceledException, including those from this call,
                // reach the caller.
                PublishMessageQueueItemEvent(messageItem, MessageQueueItemState.Received);

                var baseData = data as Brimerel.QUASANIX.Framework.Common.BaseData;
                // The bypass runs only in FIFO mode. There the item is processed at once on the
                // caller's thread, ahead of anything already queued. In priority mode it goes
                // through the collection into the priority lane instead.
                if (baseData != null && baseData.BypassMessageQueue && !_usePriorityQueue)
                {
                    ProcessMessage(messageItem);
                }
                else
                {
                    _collection.Add(messageItem, _cancellationToken.Token);
                }
            }
            catch (OperationCanceledException)
            {
                //The blocking collection has been cleared by a call to the Clear() routine.
            }
        }

        public void Clear()
        {
            // Order matters here: the new collection is in place before the old token is
            // cancelled. The consumer, thrown out of its wait, loops back and reads the new
            // collection. Items still in the old one are never processed.
            _queue = (!_usePriorityQueue) ? (new ConcurrentQueue<MessageItem>()) as IProducerConsumerCollection<MessageItem> :
                                            (new ProducerConsumerPriorityQueue<MessageItem>(new PriorityCalculator(), 100, 1)) as IProducerConsumerCollection<MessageItem>;
            _collection = new BlockingCollection<MessageItem>(_queue);
            _cancellationToken.Cancel();
            _cancellationToken = new CancellationTokenSource();
        }

        public void Dispose()
        {
            // The flag is set before the cancel, so the consumer, once out of TryTake, sees it and
            // returns instead of waiting again.
            _stopRequested = true;

            _queue = (!_usePriorityQueue) ? (new ConcurrentQueue<MessageItem>()) as IProducerConsumerCollection<MessageItem> :
                                            (new ProducerConsumerPriorityQueue<MessageItem>(new PriorityCalculator(), 100, 1)) as IProducerConsumerCollection<MessageItem>;
            _collection = new BlockingCollection<MessageItem>(_queue);
            _cancellationToken.Cancel();

            System.GC.SuppressFinalize(this);
        }

        #region Private Routines

        /// <summary>
        /// A timeout of -1 means TryTake waits with no limit, and nothing here calls
        /// CompleteAdding, so the inner loop ends only through cancellation. The outer loop then
        /// takes up whatever token and collection Clear left, or returns after Dispose.
        /// </summary>
        private void ProcessQueue()
        {
            MessageItem dataItem = null;

            while(true)
            {
                try
                {
                    // The token is read again on each outer pass, so after Clear the wait uses the
                    // new, uncancelled token.
                    CancellationToken token = _cancellationToken.Token;
                    while (_collection.TryTake(out dataItem, -1, token))
                    {
                        if (dataItem != null)
                        {
                            ProcessMessage(dataItem);
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    //The blocking collection has been cleared by a call to the Clear() routine.
                }

                if (_stopRequested)
                {
                    return;
                }
            }
        }

        private void ProcessMessage(MessageItem item)
        {
            try
            {
                // If a PreProcessMessage handler throws, processing and PostProcessMessage are
                // skipped for this item. The exception is logged, and the Processed state is still
                // published.
                PreProcessMessage(_messageType, item.Data);
                _messageProcessor.Process(_messageType, item.Data, item.ClientType);
                PostProcessMessage(_messageType, item.Data);
            }
            catch (Exception exc)
            {
                // The exception is swallowed so that one bad message cannot end the consumer
                // thread.
                Logger.LogError("MessageQueueProcessHandlerFailed", "Brimerel.QUASANIX.Framework.MessageQueue.MessageQueue", "MessageQueue.ProcessMessage Process Handler Threw Exception. MessageType={0} Type={1}", exc, _messageType, item.Data.GetType());
            }

            PublishMessageQueueItemEvent(item, MessageQueueItemState.Processed);
        }

        private void PublishMessageQueueItemEvent(MessageItem messageItem, MessageQueueItemState state)
        {
        }
        #endregion Private Routines

        #region Private Member Fields

        /// <summary>
        /// Pairs the data with the ClientType the processor uses to pick handlers.
        /// </summary>
        private class MessageItem
        {
            public MessageItem(TData data, ClientType clientType)
            {
                Data = data;
                ClientType = clientType;
            }

            public TData Data { get; set; }
            public ClientType ClientType { get; set; }
        }

        #endregion Private Member Fields
    }

    /// <summary>
    /// Serializable event payload derived from EventData. Each property carries DataMember, so
    /// DataContract serialization includes it.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class MessageQueueItemEventData : EventData
    {
        [System.Runtime.Serialization.DataMember]
        public MessageType MessageType
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public string MessageItemName
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public Guid ID
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public MessageQueueItemState State
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMember]
        public string XmlData
        {
            get;
            set;
        }
    }
}
