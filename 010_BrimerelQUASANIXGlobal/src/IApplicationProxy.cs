using System.ServiceProcess;

namespace Brimerel.QUASANIX.Global
{
    /// <summary>
    /// Lets a service body be started directly rather than through the service control manager.
    /// </summary>
    public interface IApplicationProxy
    {
        /// <summary>
        /// Start the services
        /// </summary>
        /// <param name="args">Arguments passed to the service</param>
        void Start(string[] args = null);
    }
}
