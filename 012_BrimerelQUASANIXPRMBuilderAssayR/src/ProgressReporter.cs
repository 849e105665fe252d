using System.ComponentModel;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.AssayRefinement
{
    /// <summary>
    /// Routes progress text to the display and progress amounts to the BackgroundWorker. Each call
    /// does nothing when its target is null.
    /// </summary>
    public class ProgressReporter : IProgressReporter
    {
        public BackgroundWorker Worker { get; set; }
        public ProgressDisplay ProgressDisplay { get; set; }

        public ProgressReporter(BackgroundWorker worker, ProgressDisplay progress_display)
        {
            Worker = worker;
            ProgressDisplay = progress_display;
        }

        public ProgressReporter()
        {
        }

        public void SetProgressTextMessage(string message)
        {
            if (ProgressDisplay != null)
            {
                ProgressDisplay.ProgressText.Value = message;
            }
        }

        public void AppendProgressTextMessage(string message)
        {
            if (ProgressDisplay != null)
            {
                // Joins messages with ": ", for example "Loading" followed by "Aligning" gives
                // "Loading: Aligning".
                string prev = string.IsNullOrEmpty(ProgressDisplay.ProgressText.Value) ? "" : ProgressDisplay.ProgressText.Value + ": ";
                ProgressDisplay.ProgressText.Value = prev + message;
            }
        }

        public void SetProgressAmount(int progress_percentage)
        {
            if (Worker != null)
            {
                Worker.ReportProgress(progress_percentage);
            }
        }

        /// <summary>
        /// False when there is no worker to cancel.
        /// </summary>
        public bool IsCanceled { get { return (Worker == null) ? false : Worker.CancellationPending; } }
    }
}
