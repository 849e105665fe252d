using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{ 
    /// <summary>
    ///   This object can be used to process objects of type T
    ///   off of a bounded thread-safe queue
    ///   
    ///   To send data to the thread, just add to the AddData method
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class ProcessingThread<T>
    {
        private CancellationTokenSource cts;
        private Task consumer_thread;

        private ConcurrentQueue<T>  client_data_queue;
        private BlockingCollection<T> client_data_collection;

        /// <summary>
        /// Once 5000 items are queued, AddData blocks until the consumer frees space.
        /// </summary>
        const int BLOCKING_SIZE = 5000;

        protected abstract void HandleConsumerData(T data);

        public string LastError { get; set; } = String.Empty;

        /// <summary>
        /// The consumer task starts from the constructor, so a derived class's fields may not be
        /// set yet when HandleConsumerData first runs.
        /// </summary>
        public ProcessingThread()
        {
            Initialize();
        }

        public void AddData(T data)
        {
            this.client_data_collection.Add(data);
        }

        public void Initialize()
        {
            this.LastError = String.Empty;

            this.cts = new CancellationTokenSource();
            this.client_data_queue = new ConcurrentQueue<T>();
            this.client_data_collection =
                                new BlockingCollection<T>(this.client_data_queue, BLOCKING_SIZE );

            // The token passed here only prevents the task from starting once cancelled; the
            // consumer loop stops through its own token.
            this.consumer_thread = Task.Factory.StartNew
             (() => 
             {
                 this.Consumer();
             }, 
             this.cts.Token);
         }

        public abstract void Cleanup();

        public void Cancel()
        {
            if (this.cts != null)
            {
                this.cts.Cancel();
            }
        }

        /// <summary>
        /// After cancelling, waits for the consumer to stop running and then drains the items left
        /// in the queue.
        /// </summary>
        public void Stop()
        {
            Cancel();

            // Clear the buffer
            while (this.consumer_thread.Status == TaskStatus.Running)
            {
                Thread.Sleep(1);
            }

            while (this.client_data_collection.Count() > 0)
            {
                var result = this.client_data_collection.Take();
            }
        }

        /// <summary>
        /// An exception from HandleConsumerData other than cancellation is recorded in LastError and
        /// the consumer moves on to the next item.
        /// </summary>
        void Consumer()
        {
            try
            {
                foreach (var data in
                    this.client_data_collection.GetConsumingEnumerable(this.cts.Token))
                {
                    try
                    {
                        this.HandleConsumerData(data);
                    }
                    catch (Exception ex) when (!(ex is OperationCanceledException))
                    {
                        this.LastError = ex.Message;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                Console.WriteLine("The processing consumer thread was cancelled.");
            }
        }
    }

}
