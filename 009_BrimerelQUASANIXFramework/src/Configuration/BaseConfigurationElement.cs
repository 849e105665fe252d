using System.Configuration;

namespace Brimerel.QUASANIX.Framework.Configuration
{
    /// <summary>
    /// Base configuration element for custom Framework configuration.
    /// Inherits from <see cref="ConfigurationElement"/>
    /// </summary>
    public class BaseConfigurationElement : ConfigurationElement
    {
        protected string GetNullableStringValue(string propertyName)
        {
            // A property built with a null default, so an unset attribute reads as null rather
            // than an empty string.
            return base[new ConfigurationProperty(propertyName, typeof(string), null)] as string;
        }
    }
}
