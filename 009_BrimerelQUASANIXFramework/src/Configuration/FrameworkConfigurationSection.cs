using System.Configuration;

namespace Brimerel.QUASANIX.Framework.Configuration
{
    /// <summary>
    /// Framework specific configuration section.
    /// </summary>
    public class FrameworkConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// Name under which this section is expected in the configuration file.
        /// </summary>
        public const string SectionName = "FrameworkSettings";

        /// <summary>
        /// Gets or sets the message handlers collection.
        /// </summary>
        [ConfigurationProperty("messageHandlers")]
        public MessageHandlerCollection MessageHandlerCollection
        {
            get { return base["messageHandlers"] as MessageHandlerCollection; }
            set { base["messageHandlers"] = value; }
        }

        /// <summary>
        /// Gets or sets the server element.
        /// </summary>
        [ConfigurationProperty("server")]
        public ServerConfigurationElement Server
		{
			get
			{
                // Null when the element is missing from configuration.
                return base["server"] as ServerConfigurationElement;
            }
			set
			{
                base["server"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the client element.
        /// </summary>
        [ConfigurationProperty("client")]
        public ClientConfigurationCollection Client
        {
            get { return base["client"] as ClientConfigurationCollection; }
            set { base["client"] = value; }
        }
    }
}
