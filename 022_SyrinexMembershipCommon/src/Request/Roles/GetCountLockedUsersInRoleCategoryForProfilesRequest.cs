/*
 * Carries the filters for counting locked users in a role category by profile values. It mirrors
 * the find request without paging, sort, the locked-out filter or partial matching. The user name,
 * two profile property name/value pairs, excluded roles and provider name go to
 * BaseMultiProfilesRequest. The category, the disabled and offline filters, inactivity minutes and
 * the excluded-property string are kept here. The two constructors differ only in providerName.
 * Without it, String.Empty is sent to the base.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class GetCountLockedUsersInRoleCategoryForProfilesRequest : BaseMultiProfilesRequest {
        /// <summary>
        /// 0 until set; the setter accepts any int, including negatives.
        /// </summary>
        private int _minsElapsed = 0;
        /// <summary>
        /// Both filters default to false.
        /// </summary>
        private bool _filterDisabled = false;
        private bool _filterOffline = false;
        private string _category = string.Empty;
        /// <summary>
        /// One string, not an array, empty by default.
        /// </summary>
        private string _excludeMissingPropVals = string.Empty;

        public GetCountLockedUsersInRoleCategoryForProfilesRequest() : base() { }
        /// <summary>
        /// userName is the sixth parameter but the first base argument, and excludeRoles moves to
        /// sixth place. The base order is user name, name 1, value 1, name 2, value 2, excluded
        /// roles, provider. String.Empty goes in as the provider name.
        /// </summary>
        public GetCountLockedUsersInRoleCategoryForProfilesRequest(string category,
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
        /// Same argument list with providerName appended and forwarded to the base as its last
        /// argument.
        /// </summary>
        public GetCountLockedUsersInRoleCategoryForProfilesRequest(string category,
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
