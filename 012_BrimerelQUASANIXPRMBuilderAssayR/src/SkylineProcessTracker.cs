/*
 * Tracks whether an external process is still alive, exposing the result as the bindable
 * IsConnected property. SetProcessID marks it connected and starts a background worker that polls
 * the process every 250 ms. When the process stops running, the worker finishes as cancelled and
 * the completion handler sets IsConnected back to false.
 */
using Brimerel.QUASANIX.Common.SignalProcessing;
using System.ComponentModel;
using System.Windows;
using System.Threading;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    class SkylineProcessTracker : UIBinding
    {
        BackgroundWorker _worker;
        int _process_id;
        bool _is_skyline_connected;
        public bool IsConnected
        {
            get => _is_skyline_connected;
            set { _is_skyline_connected = value; OnPropertyChanged("IsConnected"); }
        }

        public
        SkylineProcessTracker()
        {
            IsConnected = false;
        }

        public void
        SetProcessID(int process_id)
        {
            IsConnected = true;
            _process_id = process_id;
            // Each call builds and starts a fresh worker for the new process id.
            _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = false;
            _worker.DoWork += worker_PollForSkylineProcess;
            _worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            _worker.WorkerSupportsCancellation = true;
            _worker.RunWorkerAsync();
        }

        private void
        worker_PollForSkylineProcess(object sender, DoWorkEventArgs e)
        {
            var tracker = sender as BackgroundWorker;
            while (WindowHelper.IsRunning(_process_id))
            {
                Thread.Sleep(250);
            }
            tracker.CancelAsync();
            // Setting e.Cancel makes RunWorkerCompleted report Cancelled as true, which is the
            // only path that clears IsConnected.
            e.Cancel = true;
        }

        private void
        worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A completion that is not cancelled, such as one ended by an exception while polling,
            // leaves IsConnected unchanged.
            if (e.Cancelled)
            {
                IsConnected = false;
            }
        }
    }
}
