/*
 * Carries the inputs for counting inactive profiles: an inactivity cutoff and an authentication
 * option. It is an XML-serializable request built on BaseRequest with optional provider name.
 */
using System;
using System.Xml.Serialization;
using System.Web.Profile;
namespace Syrinex.Membership.Common.Request.Profile {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/profile")]
    public class GetNumberOfInactiveProfilesRequest : BaseRequest {
        /// <summary>
        /// DateTime.MinValue until a cutoff is supplied.
        /// </summary>
        private DateTime _userInactiveSince = DateTime.MinValue;
        /// <summary>
        /// Defaults to All, unlike DeleteInactiveProfilesRequest, which defaults to Authenticated;
        /// a default-built count therefore covers a wider set than a default-built delete.
        /// </summary>
        private ProfileAuthenticationOption _profOption = ProfileAuthenticationOption.All;
        public GetNumberOfInactiveProfilesRequest() : base() { }
        /// <summary>
        /// Sets both fields after passing true to the base constructor; the assignment order has no
        /// effect.
        /// </summary>
        public GetNumberOfInactiveProfilesRequest(ProfileAuthenticationOption profAuthOption,
            DateTime userInactiveSince) : base(true) {
                _userInactiveSince = userInactiveSince;
                _profOption = profAuthOption;
        }
        /// <summary>
        /// Forwards providerName to BaseRequest in place of the true flag.
        /// </summary>
        public GetNumberOfInactiveProfilesRequest(ProfileAuthenticationOption profAuthOption,
            DateTime userInactiveSince,
            string providerName) : base(providerName) {
                _userInactiveSince = userInactiveSince;
                _profOption = profAuthOption;
        }

        public DateTime UserInactiveSince {
            get {
                return _userInactiveSince;
            }
            set {
                _userInactiveSince = value;
            }
        }
        public ProfileAuthenticationOption ProfAuthOption {
            get {
                return _profOption;
            }
            set {
                _profOption = value;
            }
        }
    }
}
