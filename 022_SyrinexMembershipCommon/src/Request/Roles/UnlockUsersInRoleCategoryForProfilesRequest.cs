/*
 * Carries the filters for unlocking users in a role category by profile values. It has the same
 * fields and constructor shape as the count-locked request. The user name, two profile property
 * name/value pairs, excluded roles and provider name go to BaseMultiProfilesRequest. The category,
 * the disabled and offline filters, inactivity minutes and the excluded-property string are kept
 * here. Without a providerName argument, String.Empty is sent to the base.
 */
using System;
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class UnlockUsersInRoleCategoryForProfilesRequest : BaseMultiProfilesRequest {
        /// <summary>
        /// 0 until set; no range check.
        /// </summary>
        private int _minsElapsed = 0;
        /// <summary>
        /// Both filters default to false.
        /// </summary>
        private bool _filterDisabled = false;
        private bool _filterOffline = false;
        private string _category = string.Empty;
        /// <summary>
        /// One string, empty by default.
        /// </summary>
        private string _excludeMissingPropVals = string.Empty;
        public UnlockUsersInRoleCategoryForProfilesRequest() : base() { }
        /// <summary>
        /// userName, sixth here, is the first base argument, and excludeRoles goes sixth. The base
        /// order is user name, name 1, value 1, name 2, value 2, excluded roles, provider.
        /// String.Empty is the provider name.
        /// </summary>
        public UnlockUsersInRoleCategoryForProfilesRequest(string category,
            string profilePropertyName,
            string profilePropertyValue,
            string profilePropertyName2,
            string profilePropertyValue2,
            string userName,
            bool filterDisabled,
            bool filterOffline,
            int minsElapsedSinceInactive,
            string[] excludeRoles,
            string excludeMissingPropertyValues)
            : base(userName, profilePropertyName, profilePropertyValue,
            profilePropertyName2, profilePropertyValue2, excludeRoles, String.Empty) {
                _category = category;
                _filterDisabled = filterDisabled;
                _filterOffline = filterOffline;
                _minsElapsed = minsElapsedSinceInactive;
                _excludeMissingPropVals = excludeMissingPropertyValues;
        }
        /// <summary>
        /// Adds providerName as the last parameter and forwards it to the base.
        /// </summary>
        public UnlockUsersInRoleCategoryForProfilesRequest(string category,
            string profilePropertyName,
            string profilePropertyValue,
            string profilePropertyName2,
            string profilePropertyValue2,
            string userName,
            bool filterDisabled,
            bool filterOffline,
            int minsElapsedSinceInactive,
            string[] excludeRoles,
            string excludeMissingPropertyValues,
            string providerName)
            : base(userName, profilePropertyName, profilePropertyValue,
            profilePropertyName2, profilePropertyValue2, excludeRoles, providerName) {
                // Assigns the same five fields as the shorter constructor.
                _category = category;
                _filterDisabled = filterDisabled;
                _filterOffline = filterOffline;
                _minsElapsed = minsElapsedSinceInactive;
                _excludeMissingPropVals = excludeMissingPropertyValues;
        }
        public string Category {
            get {
                return _category;
            }
            set {
                _category = value;
            }
        }
        public int MinsElapsedSinceInactive {
            get {
                return _minsElapsed;
            }
            set {
                _minsElapsed = value;
            }
        }
        public string ExcludeMissingPropertyValues {
            get {
                return _excludeMissingPropVals;
            }
            set {
                _excludeMissingPropVals = value;
            }
        }
        public bool FilterDisabled {
            get {
                return _filterDisabled;
            }
            set {
                _filterDisabled = value;
            }
        }
        public bool FilterOffline {
            get {
                return _filterOffline;
            }
            set {
                _filterOffline = value;
            }
        }
    }
}
