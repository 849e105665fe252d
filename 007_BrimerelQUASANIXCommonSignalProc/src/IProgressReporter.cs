namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    /// <summary>
    /// Receives progress text and percentages from long jobs (extraction, simulation) and tells
    /// them whether the user cancelled.
    /// </summary>
    public interface IProgressReporter
    {
        void SetProgressTextMessage(string message);
        void AppendProgressTextMessage(string message);
        void SetProgressAmount(int progress_percentage);
        bool IsCanceled { get; }
    }
}
