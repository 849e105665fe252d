namespace Brimerel.QUASANIX.Framework.Diagnostics
{
    /// <summary>
    /// Diagnostic view of a message queue; it marks the queues that diagnostics may inspect.
    /// </summary>
    public interface IMessageQueueDiag<TData> where TData : class
    {
    }
}
