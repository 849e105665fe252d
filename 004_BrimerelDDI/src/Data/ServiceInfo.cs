using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Brimerel.DDI.Data
{
    /// <summary>
    /// Identity of a service host; Type and ComputerName are get-only and are set only by the
    /// constructors.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class ServiceInfo
    {
        /// <summary>
        /// ComputerName is taken from the local machine when the object is built, not from the
        /// caller.
        /// </summary>
        public ServiceInfo(string manufacturer, string name)
        {
            Type = "ServiceHost";
            ComputerName = Environment.MachineName;
            Manufacturer = manufacturer;
            Name = name;
        }

        /// <summary>
        /// Copies every member, so a derived class keeps the original ComputerName instead of using
        /// the local machine name.
        /// </summary>
        public ServiceInfo(ServiceInfo info)
        {
            Type = info.Type;
            Manufacturer = info.Manufacturer;
            ComputerName = info.ComputerName;
            Name = info.Name;
        }

        /// <summary>
        /// Type of the service; set to "ServiceHost".
        /// </summary>
        [Required]
        [DataMember]
        public string Type { get; }

        [DataMember]
        public string ComputerName { get; }

        /// <summary>
        /// Name of the manufacturer of this ServiceHost.
        /// </summary>
        [Required]
        [DataMember]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Friendly name of this ServiceHost.
        /// </summary>
        [Required]
        [DataMember]
        public string Name { get; set; }
    }
}
