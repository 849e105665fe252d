using System.Configuration;

namespace Brimerel.QUASANIX.Framework.Configuration
{
    /// <summary>
    /// This is a collection of ClientConfigurationElement.
    /// </summary>
    [ConfigurationCollection(typeof(ClientConfigurationElement))]
    public class ClientConfigurationCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Creates a <see cref="ConfigurationElement"/>.
        /// </summary>
        /// <returns>The created <see cref="ConfigurationElement"/>.</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new ClientConfigurationElement();
        }

        /// <summary>
        /// Gets the element key of the specified configuration element.
        /// </summary>
        /// <param name="element">The <see cref="ConfigurationElement"/> to return the key for.</param>
        /// <returns>An <see cref="Object"/> that acts as the key for the specified <see cref="ConfigurationElement"/>.</returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // ServerUri is the key, so two client entries with the same server URI conflict inside
            // the collection.
            return ((ClientConfigurationElement)element).ServerUri;
        }
    }
}
