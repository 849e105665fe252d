namespace Brimerel.QUASANIX.Framework.EventService
{
    /// <summary>
    /// The event service that the framework's services publish through and subscribe to:
    /// the dispatcher's contract, which EventService implements.
    /// </summary>
    public interface IEventService : IEventDispatcher
    {
    }
}
