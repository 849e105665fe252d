/*
 * Callback contract for receiving EventData delivered by an event dispatcher.
 */
namespace Brimerel.QUASANIX.Framework.EventService
{
    public interface IEventListener
    {
        void OnEvent(Brimerel.QUASANIX.Framework.Common.EventData eventData);
    }
}
