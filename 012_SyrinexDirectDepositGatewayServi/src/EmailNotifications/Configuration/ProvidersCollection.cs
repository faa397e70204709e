namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration
{
    using System;
    using System.Configuration;
    using System.Linq;

    /// <summary>
    /// Provides collection of providers defined in the configuration file.
    /// </summary>
    [ConfigurationCollection(typeof(ProviderData), AddItemName = "provider", CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public class ProvidersCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// The type of configuration element collection
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // BasicMap lets each provider appear as a plain "provider" element, without add,
                // remove or clear directives.
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        /// <summary>
        /// The element name of the provider element
        /// </summary>
        protected override string ElementName
        {
            get
            {
                // Must match AddItemName in the attribute on this class.
                return "provider";
            }
        }

        /// <summary>
        /// Retrieves a ProviderData element from the collection using the 
        /// indexer based off the gateways messageType name
        /// </summary>
        /// <param name="messageType">Name of messageType key to retrieve</param>
        /// <returns></returns>
        public ProviderData GetProvider(string messageType)
        {
            // Returns null when no provider has that messageType.
            return (ProviderData)BaseGet(messageType);
        }

        /// <summary>
        /// Creates a new ProviderData element
        /// </summary>
        /// <returns>New ProviderData element</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new ProviderData();
        }

        /// <summary>
        /// Retrieves the unique ProviderData key from an existing ProviderData element
        /// </summary>
        /// <param name="element">The ProviderData element</param>
        /// <returns>ProviderData.MessageType value</returns>
        protected override System.Object GetElementKey(ConfigurationElement element)
        {
            // MessageType is the key; lookups through GetProvider depend on it.
            return ((ProviderData)element).MessageType;
        }
    }
}
