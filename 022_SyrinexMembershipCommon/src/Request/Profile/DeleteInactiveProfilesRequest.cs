/*
 * Carries the inputs for deleting inactive profiles: which profiles to consider, by authentication
 * option, and the inactivity cutoff. It is an XML-serializable request built on BaseRequest. Each
 * constructor sets both values and differs only in what it hands the base class.
 */
using System;
using System.Xml.Serialization;
using System.Web.Profile;
namespace Syrinex.Membership.Common.Request.Profile {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/profile")]
    public class DeleteInactiveProfilesRequest : BaseRequest {
        /// <summary>
        /// Holds Authenticated until a constructor or the setter replaces it;
        /// GetNumberOfInactiveProfilesRequest defaults to All instead.
        /// </summary>
        private ProfileAuthenticationOption _paOption = ProfileAuthenticationOption.Authenticated;
        /// <summary>
        /// DateTime.MinValue is the placeholder until a real cutoff is supplied.
        /// </summary>
        private DateTime _userInactive = DateTime.MinValue;
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; both fields keep their
        /// initializer values here.
        /// </summary>
        public DeleteInactiveProfilesRequest() : base() { }
        /// <summary>
        /// Passes true to the base constructor and no provider name.
        /// </summary>
        public DeleteInactiveProfilesRequest(ProfileAuthenticationOption profAuthOption,
            DateTime userInactiveSince) : base(true) {
                _paOption = profAuthOption;
                _userInactive = userInactiveSince;
        }
        /// <summary>
        /// Forwards providerName to BaseRequest instead of the true flag.
        /// </summary>
        public DeleteInactiveProfilesRequest(ProfileAuthenticationOption profAuthOption,
            DateTime userInactiveSince,
            string providerName) : base(providerName) {
                _paOption = profAuthOption;
                _userInactive = userInactiveSince;
        }
        public ProfileAuthenticationOption ProfAuthOption {
            get {
                return _paOption;
            }
            set {
                _paOption = value;
            }
        }
        public DateTime UserInactiveSinceTime {
            get {
                return _userInactive;
            }
            set {
                _userInactive = value;
            }
        }
    }
}
