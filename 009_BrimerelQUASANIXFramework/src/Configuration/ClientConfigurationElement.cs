using System.Configuration;

namespace Brimerel.QUASANIX.Framework.Configuration
{
    /// <summary>
    /// This class represents the configuration element for client framework configuration.
    /// Inherits from <see cref="BaseConfigurationElement"/>.
    /// </summary>
    public class ClientConfigurationElement : BaseConfigurationElement
    {
        /// <summary>
        /// Gets or sets the remote server URI.
        /// </summary>
        [ConfigurationProperty("serverUri", IsRequired = true)]
        public string ServerUri
        {
            get
            {
                // Required attribute; loading the section fails when it is missing.
                return base["serverUri"] as string;
            }
            set
            {
                base["serverUri"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the sub-protocol the client expects to use.
        /// </summary>
        [ConfigurationProperty("subProtocol", DefaultValue = null)]
        public string SubProtocol
        {
            get
            {
                // Read through GetNullableStringValue so an absent attribute yields null.
                return GetNullableStringValue("subProtocol");
            }
            set
            {
                base["subProtocol"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the client type.
        /// </summary>
        /// <remarks>
        /// This is required for clients that might want to connect using a derived type or default ClientType
        /// E.g. Some instrument might want to be a part of a specific instrument family.
        /// E.g. Some clients might want to run under a specific derived client type with add-ons.
        /// </remarks>
        [ConfigurationProperty("clientType", DefaultValue = null)]
        public string ClientType
        {
            get
            {
                // Null when not configured, which leaves the choice of client type to the caller.
                return GetNullableStringValue("clientType");
            }
            set
            {
                base["clientType"] = value;
            }
        }
    }
}
