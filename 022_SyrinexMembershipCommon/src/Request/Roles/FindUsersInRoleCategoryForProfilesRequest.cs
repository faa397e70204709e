/*
 * Carries the filters, paging and sort settings for finding users in a role category by profile
 * values. The user name, two profile property name/value pairs, excluded roles and provider name
 * go to BaseMultiProfilesRequest. The category, inactivity minutes, status filters, partial-match
 * flag, excluded-property list, page and sort are kept here. The three constructors share one long
 * argument list and add first includePartialMatches, then providerName. Without a providerName
 * argument, String.Empty is sent to the base.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class FindUsersInRoleCategoryForProfilesRequest : BaseMultiProfilesRequest {
        /// <summary>
        /// Minutes since inactive; 0 until set.
        /// </summary>
        private int _minsElapsed = 0;
        /// <summary>
        /// The three status filters all default to false.
        /// </summary>
        private bool _filterLockedOut = false;
        private bool _filterDisabled = false;
        private bool _filterOffline = false;
        /// <summary>
        /// False unless the 17- or 18-argument constructor or the setter turns it on.
        /// </summary>
        private bool _includePartialMatches = false;
        private string _category = string.Empty;
        /// <summary>
        /// Held as one string, not an array, unlike excludeRoles.
        /// </summary>
        private string _excludeMissingPropVals = string.Empty;
        /// <summary>
        /// Created here so the constructors can write PageIndex and PageSize into it directly; the
        /// constructors reuse this instance rather than making a new one.
        /// </summary>
        private PageArgs _pageArgs = new PageArgs();
        /// <summary>
        /// Sort column and order are free-form strings, empty by default; nothing here checks them.
        /// </summary>
        private string _sortCol = string.Empty;
        private string _sortOrder = string.Empty;
        public FindUsersInRoleCategoryForProfilesRequest() : base() { }
        /// <summary>
        /// userName is the sixth parameter but the first base argument, and excludeRoles is the
        /// thirteenth but the sixth. The base order is user name, name 1, value 1, name 2, value 2,
        /// excluded roles, provider. String.Empty goes in as the provider name.
        /// includePartialMatches keeps its false default.
        /// </summary>
        public FindUsersInRoleCategoryForProfilesRequest(string category,
            string profilePropertyName,
            string profilePropertyValue,
            string profilePropertyName2,
            string profilePropertyValue2,
            string userName,
            int pageIndex,
            int pageSize, 
            bool filterLockedOut,
            bool filterDisabled,
            bool filterOffline,
            int minsElapsedSinceInactive,
            string[] excludeRoles,
            string excludeMissingPropertyValues,
            string sortColumn,
            string sortOrder)
            : base(userName, profilePropertyName, profilePropertyValue,
            profilePropertyName2, profilePropertyValue2, excludeRoles, String.Empty) {
                _category = category;
                _minsElapsed = minsElapsedSinceInactive;
                _excludeMissingPropVals = excludeMissingPropertyValues;
                // Writes into the PageArgs created by the field initializer. For example,
                // pageIndex 2 and pageSize 25 leave Paging.PageIndex as 2 and Paging.PageSize as
                // 25.
                _pageArgs.PageIndex = pageIndex;
                _pageArgs.PageSize = pageSize;
                _sortCol = sortColumn;
                _sortOrder = sortOrder;
                _filterLockedOut = filterLockedOut;
                _filterDisabled = filterDisabled;
                _filterOffline = filterOffline;
        }
        /// <summary>
        /// Same argument list with includePartialMatches appended; still passes String.Empty as the
        /// provider name.
        /// </summary>
        public FindUsersInRoleCategoryForProfilesRequest(string category,
            string profilePropertyName,
            string profilePropertyValue,
            string profilePropertyName2,
            string profilePropertyValue2,
            string userName,
            int pageIndex,
            int pageSize, 
            bool filterLockedOut,
            bool filterDisabled,
            bool filterOffline,
            int minsElapsedSinceInactive,
            string[] excludeRoles,
            string excludeMissingPropertyValues,
            string sortColumn,
            string sortOrder,
            bool includePartialMatches)
            : base(userName, profilePropertyName, profilePropertyValue,
            profilePropertyName2, profilePropertyValue2, excludeRoles, String.Empty) {
                // Every field set by the 16-argument constructor is assigned here as well; only
                // _includePartialMatches is added.
                _category = category;
                _minsElapsed = minsElapsedSinceInactive;
                _excludeMissingPropVals = excludeMissingPropertyValues;
                _pageArgs.PageIndex = pageIndex;
                _pageArgs.PageSize = pageSize;
                _sortCol = sortColumn;
                _sortOrder = sortOrder;
                _filterLockedOut = filterLockedOut;
                _filterDisabled = filterDisabled;
                _filterOffline = filterOffline;
                _includePartialMatches = includePartialMatches;
        }
        /// <summary>
        /// The only constructor that forwards a real providerName; it is appended after
        /// includePartialMatches.
        /// </summary>
        public FindUsersInRoleCategoryForProfilesRequest(string category,
            string profilePropertyName,
            string profilePropertyValue,
            string profilePropertyName2,
            string profilePropertyValue2,
            string userName,
            int pageIndex,
            int pageSize, 
            bool filterLockedOut,
            bool filterDisabled,
            bool filterOffline,
            int minsElapsedSinceInactive,
            string[] excludeRoles,
            string excludeMissingPropertyValues,
            string sortColumn,
            string sortOrder,
            bool includePartialMatches,
            string providerName)
            : base(userName, profilePropertyName, profilePropertyValue,
            profilePropertyName2, profilePropertyValue2, excludeRoles, providerName) {
                _category = category;
                _minsElapsed = minsElapsedSinceInactive;
                _excludeMissingPropVals = excludeMissingPropertyValues;
                _pageArgs.PageIndex = pageIndex;
                _pageArgs.PageSize = pageSize;
                _sortCol = sortColumn;
                _sortOrder = sortOrder;
                _filterLockedOut = filterLockedOut;
                _filterDisabled = filterDisabled;
                _filterOffline = filterOffline;
                _includePartialMatches = includePartialMatches;
        }
        public string Category {
            get {
                return _category;
            }
            set {
                _category = value;
            }
        }
        /// <summary>
        /// Not range-checked, so negative minutes are stored as given.
        /// </summary>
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
        /// <summary>
        /// The setter replaces the whole PageArgs, so a null assigned here reaches whoever reads
        /// Paging.
        /// </summary>
        public PageArgs Paging {
            get {
                return _pageArgs;
            }
            set {
                _pageArgs = value;
            }
        }
        public string SortColumn {
            get {
                return _sortCol;
            }
            set {
                _sortCol = value;
            }
        }
        public string SortOrder {
            get {
                return _sortOrder;
            }
            set {
                _sortOrder = value;
            }
        }
        public bool FilterLockedOut {
            get {
                return _filterLockedOut;
            }
            set {
                _filterLockedOut = value;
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
        public bool IncludePartialMatches {
            get {
                return _includePartialMatches;
            }
            set {
                _includePartialMatches = value;
            }
        }
    }
}
