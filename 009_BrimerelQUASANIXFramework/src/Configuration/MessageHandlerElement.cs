using System.Configuration;

namespace Brimerel.QUASANIX.Framework.Configuration
{
    /// <summary>
    /// This class represents the configuration element for message handlers.
    /// Inherits from <see cref="ConfigurationElement"/>.
    /// </summary>
    public class MessageHandlerElement : ConfigurationElement
    {
        /// <summary>
        /// Gets or sets the assembly name of the message handler.
        /// </summary>
        [ConfigurationProperty("assemblyName")]
        public string AssemblyName
        {
            get { return base["assemblyName"] as string; }
            set { base["assemblyName"] = value; }
        }

        /// <summary>
        /// Gets or sets an indicator of whether the message handler is optional.
        /// </summary>
        [ConfigurationProperty("optional")]
        public bool Optional
        {
            // A missing attribute reads as false, so handlers are required unless marked optional.
            get { return (base["optional"] as bool?).GetValueOrDefault(); }
            set { base["optional"] = value; }
        }

        /// <summary>
        /// Gets or sets a type of instrument family.
        /// </summary>
        [ConfigurationProperty("family")]
        public string InstrumentFamily
        {
            get { return base["family"] as string;}
            set { base["family"] = value;}
        }
    }
}
