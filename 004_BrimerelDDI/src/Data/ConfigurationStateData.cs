using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Holds two independent flags, so a device can be in simulation mode whether or not it is
    /// configured.
    /// </summary>
    [System.Serializable]
	[DataContract]
    public class ConfigurationStateData
    {
        /// <summary>
        /// Indicates if the driver has been configured.
        /// </summary>
        [DataMember]
        public bool IsConfigured { get; set; }

        /// <summary>
        /// Indicates if the configuration for this device is in simulation mode.
        /// </summary>
        [DataMember]
        public bool IsInSimulationMode { get; set; }
    }
}
