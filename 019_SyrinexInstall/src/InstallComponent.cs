using System;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    /// <summary>
    /// Represents a component in the Tier element of an installation.  InstallComponents can point to a single Component or multiple ones.
    /// </summary>
    public class InstallComponent : ConfigObjectBase
    {
        private bool _install;
        private Component _component;
        /// <summary>
        /// Excluded from serialization and set at run time, like Status and Component.
        /// </summary>
        private Msi.TorvodexProduct _msiProduct;

        private InstallTier _tier;
        private InstallStatus _status;

        /// <summary>
        /// Whether this component is to be installed.
        /// </summary>
        public bool Install
        {
            get
            {
                return _install;
            }
            set
            {
                _install = value;
            }
        }

        /// <summary>
        /// Status of the install of this component.  This is read only and set by the IsComponentSelected method in the InstallTier.
        /// </summary>
        [XmlIgnore]
        public InstallStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// The set of files to be installed  Read only and set by the IsComponentSelected method in the InstallTier.
        /// </summary>
        [XmlIgnore]
        public Component Component
        {
            get
            {
                return _component;
            }
            set
            {
                _component = value;
            }
        }

        /// <summary>
        /// The msi associated with an InstallComponent
        /// </summary>
        [XmlIgnore]
        public Msi.TorvodexProduct MsiProduct
        {
            get
            {
                return _msiProduct;
            }
            set
            {
                _msiProduct = value;
            }
        }

        [XmlIgnore]
        public InstallTier Tier
        {
            get
            {
                return _tier;
            }
            set
            {
                _tier = value;
            }
        }

        /// <summary>
        /// Overridden because "DisplayName" if not given is the same as the component name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // Order of precedence: an explicit display name, then the linked component's
                // display name, then the base value.
                if (!String.IsNullOrEmpty(_displayName))
                {
                    return _displayName;
                }
                if (_component != null)
                {
                    return _component.DisplayName;
                }
                return base.DisplayName;
            }
            set
            {
                // Writes through the base setter; the getter above reads _displayName directly, so
                // both must refer to the same backing field.
                base.DisplayName = value;
            }
        }
    }
}
