using System.ComponentModel;
using System.Runtime.CompilerServices;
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
                SetDisplayText(message, false);
            }
        }

        public void AppendProgressTextMessage(string message)
        {
            if (ProgressDisplay != null)
            {
                SetDisplayText(message, true);
            }
        }

        /// <summary>
        /// The display's members are reached only here, so that a caller without a display runs
        /// where WPF's control types can't be loaded (the tests).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDisplayText(string message, bool append)
        {
            // Appending joins messages with ": ", for example "Loading" followed by "Aligning"
            // gives "Loading: Aligning".
            string prev = !append || string.IsNullOrEmpty(ProgressDisplay.ProgressText.Value) ? "" : ProgressDisplay.ProgressText.Value + ": ";
            ProgressDisplay.ProgressText.Value = prev + message;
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
