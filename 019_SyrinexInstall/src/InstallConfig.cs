using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    /// <summary>
    /// Represents the required configuration for the installation.  This object is serialized to InstallConfig.xml.
    /// </summary>
    public class InstallConfig
    {
        public InstallConfig()
        {
        }


        [XmlArrayItem("Tier")]
        public List<InstallTier> Tiers
        {
            get
            {
                return _tiers;
            }
            set
            {
                _tiers = value;
            }
        }

        [XmlArrayItem("Product")]
        public List<InstallProduct> Products
        {
            get
            {
                return _products;
            }
            set
            {
                _products = value;
            }
        }

        /// <summary>
        /// Informs the installer whether only one product may be installed at a time or more than one.  For example in an portal installation a system administrator
        /// may not want to install a legacy utility and an SYRINEX Web product on the same server.
        /// </summary>
        [XmlAttribute]
        public bool MutuallyExclusiveProductList { get; set; }

        /// <summary>
        /// Find an install tier by name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public InstallTier FindTier(string name)
        {
            // The name map is built once, on first lookup. Tiers added to or replaced in Tiers
            // afterwards are not found.
            if (_tierMap == null)
            {
                _tierMap = new Dictionary<string, InstallTier>();
                foreach (var tier in _tiers)
                {
                    // Keys match case-sensitively, and with duplicate names the last tier in the
                    // list wins.
                    _tierMap[tier.Name] = tier;
                }
            }
            InstallTier tier2 = null;
            _tierMap.TryGetValue(name, out tier2);
            return tier2;
        }

        /// <summary>
        /// Find an install product by name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public InstallProduct FindProduct(string name)
        {
            if (_productMap == null)
            {
                _productMap = new Dictionary<string, InstallProduct>();
                foreach (var product in _products)
                {
                    // Built once like the tier map, with the same rules: case-sensitive keys, last
                    // duplicate wins, later list changes not seen.
                    _productMap[product.Name] = product;
                }
            }
            InstallProduct product2 = null;
            _productMap.TryGetValue(name, out product2);
            return product2;
        }

        /// <summary>
        /// Determine the version of this release by looking at the collection of products being installed or upgraded.  The greatest version number is
        /// the release version of this release.
        /// </summary>
        /// <param name="products"></param>
        /// <returns></returns>
        public VersionInfo GetEffectiveReleaseVersion(List<string> products)
        {
            // Starts from a default VersionInfo, so an empty or wholly unknown product list
            // returns that default.
            VersionInfo version = new VersionInfo();

            foreach (var prodName in products)
            {
                InstallProduct product = FindProduct(prodName);
                if (product != null)
                {
                    // Only a strictly greater version replaces the current one; names not found in
                    // Products are skipped.
                    if (product.Version.CompareTo(version) > 0)
                    {
                        version = product.Version;
                    }
                }
            }
            return version;
        }

        private Dictionary<string, InstallTier> _tierMap;
        private Dictionary<string, InstallProduct> _productMap;
        private List<InstallTier> _tiers = new List<InstallTier>();  
        private List<InstallProduct> _products = new List<InstallProduct>();

    }
}
