using System;
using System.Xml.Serialization;

namespace Syrinex.Install
{
    /// <summary>
    /// Represents an overarching SYRINEX product.  This object is serialized to InstallConfig.xml.  Installation components are linked to products via the
    /// "Type" attribute.  
    /// </summary>
    public class InstallProduct : ConfigObjectBase
    {
        public override string Name 
        {
            get
            {
                return base.Name;
            }
            set
            {
                // Type always mirrors Name. It has no setter and is not serialized, so it is
                // filled only when Name is set.
                base.Name = value;
                _type = value;
            }
        }

        /// <summary>
        /// Description of the component.  Displayed in the end-user installer.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// Version of the product.  Used by the installer to determine whether the highest release in the install is to be installed.
        /// </summary>
        [XmlElement("Version")]
        public VersionInfo Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }
        /// <summary>
        /// Read-only, so XmlSerializer skips it. Its value exists only after Name has been
        /// assigned.
        /// </summary>
        public string Type
        {
            get
            {
                return  _type;
            }
        }

        /// <summary>
        /// Status of this product component (ReadOnly).
        /// </summary>
        [XmlIgnore]
        public InstallStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _description = string.Empty;
        /// <summary>
        /// Defaults to a new VersionInfo so comparisons in GetEffectiveReleaseVersion never see a
        /// null version.
        /// </summary>
        private VersionInfo _version = new VersionInfo();
        private InstallStatus _status;
        private string _type;

    }

}
