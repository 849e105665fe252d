using System.Configuration;

namespace Brimerel.QUASANIX.Framework.Configuration
{
    /// <summary>
    /// This is a collection of MessageHandlerElement.
    /// </summary>
    [ConfigurationCollection(typeof(MessageHandlerElement))]
    public class MessageHandlerCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Gets or sets the flag to enable the message handlers in current process.
        /// </summary>
        [ConfigurationProperty("isEnabled")]
        public bool? IsEnabled
        {
            // Null when the attribute is missing or its value is not a bool.
            get { return base["isEnabled"] as bool?; }
            set { base["isEnabled"] = value; }
        }

        /// <summary>
        /// Creates a <see cref="ConfigurationElement"/>.
        /// </summary>
        /// <returns>The created <see cref="ConfigurationElement"/>.</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new MessageHandlerElement();
        }

        /// <summary>
        /// Gets the element key of the specified configuration element.
        /// </summary>
        /// <param name="element">The <see cref="ConfigurationElement"/> to return the key for.</param>
        /// <returns>An <see cref="Object"/> that acts as the key for the specified <see cref="ConfigurationElement"/>.</returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Entries are keyed by AssemblyName, so an assembly may be listed only once.
            return ((MessageHandlerElement)element).AssemblyName;
        }
    }
}
