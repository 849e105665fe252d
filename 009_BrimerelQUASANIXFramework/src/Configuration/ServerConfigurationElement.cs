using System.Configuration;

namespace Brimerel.QUASANIX.Framework.Configuration
{
    /// <summary>
    /// This class represents the configuration element for server framework configuration.
    /// Inherits from <see cref="BaseConfigurationElement"/>.
    /// </summary>
    public class ServerConfigurationElement : BaseConfigurationElement
    {
        /// <summary>
        /// Gets or sets the server listener prefix
        /// </summary>
        [ConfigurationProperty("serverListenerPrefix", IsRequired = true)]
        public string ServerListenerPrefix
        {
            get { return base["serverListenerPrefix"] as string; }
            set { base["serverListenerPrefix"] = value; }
        }

        /// <summary>
        /// Gets or sets the sub-protocol the client expects to use.
        /// </summary>
        [ConfigurationProperty("subProtocol", DefaultValue = null)]
        public string SubProtocol
        {
            get
            {
                return GetNullableStringValue("subProtocol");
            }
            set
            {
                base["subProtocol"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating this framework server is an instrument server with specific instruments attached to it.
        /// </summary>
        [ConfigurationProperty("instServer", DefaultValue = null)]
        public bool IsInstrumentServer
        {
            get
            {
                // A missing attribute reads as false.
                return base["instServer"] as bool? ?? false;
            }
            set
            {
                base["instServer"] = value;
            }
        }
    }
}
