/*
 * Exposes each Windows service lifecycle event, from start and stop to power and session changes,
 * as a direct call on one object.
 */
using System.ServiceProcess;

namespace Brimerel.QUASANIX.Global
{
    public interface IServiceProxy
    {
        bool StartService(string[] args = null);
        void StopService();
        void ContinueService();
        void PauseService();
        void CustomCommandToService(int command);
        bool? PowerEventForService(PowerBroadcastStatus powerStatus);
        void SessionChangeForService(SessionChangeDescription changeDescription);
    }
}
