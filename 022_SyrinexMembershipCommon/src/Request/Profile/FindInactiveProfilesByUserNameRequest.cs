/*
 * Adds a user name pattern and an inactivity cutoff to the authentication option and paging that
 * BaseProfileRequest holds. The constructors take the profile option, cutoff, user name, page
 * index and page size in that order. Only the option and paging values, plus an optional provider
 * name, go to the base. The other two stay in this class's fields.
 */
using System;
using System.Xml.Serialization;
using System.Web.Profile;
namespace Syrinex.Membership.Common.Request.Profile {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/profile")]
    public class FindInactiveProfilesByUserNameRequest : BaseProfileRequest {
        /// <summary>
        /// Empty string, not null, until set.
        /// </summary>
        private string _username = string.Empty;
        /// <summary>
        /// DateTime.MinValue until a cutoff is given.
        /// </summary>
        private DateTime _userInactive = DateTime.MinValue;
        public FindInactiveProfilesByUserNameRequest() : base() { }
        /// <summary>
        /// The base receives paOption, pageIndex and pageSize in that order; userInactive and
        /// username are kept locally.
        /// </summary>
        public FindInactiveProfilesByUserNameRequest(ProfileAuthenticationOption paOption,
            DateTime userInactive,
            string username,
            int pageIndex,
            int pageSize) : base(paOption, pageIndex, pageSize) {
                _username = username;
                _userInactive = userInactive;
        }
        /// <summary>
        /// Same split as above, with providerName as the fourth argument to the base constructor.
        /// </summary>
        public FindInactiveProfilesByUserNameRequest(ProfileAuthenticationOption paOption,
            DateTime userInactive,
            string username,
            int pageIndex,
            int pageSize,
            string providerName) : base(paOption, pageIndex, pageSize, providerName) {
                _username = username;
                _userInactive = userInactive;
        }
        public string UserName {
            get {
                return _username;
            }
            set {
                _username = value;
            }
        }
        public DateTime UserInactive {
            get {
                return _userInactive;
            }
            set {
                _userInactive = value;
            }
        }

    }
}
