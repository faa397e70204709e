/*
 * Describes one report entry: a numeric id, name, display name, description, type, application, an
 * active flag and a flag for requiring access to all groups. It is a field-backed data object with
 * no logic.
 */
using System;
using System.Xml.Serialization;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.DepositGateway.Configuration
{

    [Serializable]
    [XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
    public class ReportConfiguration
    {
        /// <summary>
        /// An int starting at 0, unlike the Guid ids elsewhere in this namespace;
        /// SubscribedReports.ReportConfigurationId uses the same int type.
        /// </summary>
        private int _reportConfigurationId;
        /// <summary>
        /// Strings start as string.Empty, so a new instance has no nulls until a caller assigns
        /// one.
        /// </summary>
        private string _name = string.Empty;
        private string _displayName = string.Empty;
        private string _description = string.Empty;
        private string _type = string.Empty;
        private string _application = string.Empty;
        /// <summary>
        /// Both flags start false, so a new report is inactive and does not require all-groups
        /// access until set.
        /// </summary>
        private bool _active;
        private bool _requireAllGroupsAccess;

        public ReportConfiguration() { }

        public int ReportConfigurationId
        {
            get
            {
                return _reportConfigurationId;
            }
            set
            {
                _reportConfigurationId = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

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
        /// ReportDynamicConstants holds the matching key for this property as ReportType, whose
        /// value is "Type".
        /// </summary>
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public string Application
        {
            get
            {
                return _application;
            }
            set
            {
                _application = value;
            }
        }

        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
            }
        }

        public bool RequireAllGroupsAccess
        {
            get
            {
                return _requireAllGroupsAccess;
            }
            set
            {
                _requireAllGroupsAccess = value;
            }
        }
    }

}
