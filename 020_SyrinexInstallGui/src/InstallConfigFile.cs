using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install.Gui
{
	/// <summary>
	/// InstallConfigFile contains the structures and logic to to serialize and deserialize installation configuration files into XML.
	/// </summary>
	public class InstallConfigFile
	{
		/// <summary>
		/// Each selection serializes as an array whose items are named Product, Tier or Component;
		/// deserializing refills it through InstallSelection.Add.
		/// </summary>
		[XmlArrayItem("Product")]
		public InstallSelection<InstallProduct> selectedProducts;

		[XmlArrayItem("Tier")]
		public InstallSelection<InstallTier> selectedTiers;

		[XmlArrayItem("Component")]
		public InstallSelection<InstallComponent> selectedComponents;

		/// <summary>
		/// List of ConfigParameter; the attribute provides the name to be used for each instance of an element in the list.
		/// <see cref="ConfigParameter"/>
		/// </summary>
		[XmlArrayItem("Parameter")]
		public List<ConfigParameter> configParameters;

		/// <summary>
		/// Holds the encrypted key.
		/// </summary>
		[XmlElement("EncryptedKey")]
		public string encryptedKey;
	}
}
