/*
 * Asks for a page of inactive profiles. The inactivity cutoff is kept here, while the
 * authentication option, page index, page size and optional provider name go to
 * BaseProfileRequest.
 */
using System;
using System.Xml.Serialization;
using System.Web.Profile;
namespace Syrinex.Membership.Common.Request.Profile {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/profile")]
    public class GetAllInactiveProfilesRequest : BaseProfileRequest {
        /// <summary>
        /// DateTime.MinValue until set.
        /// </summary>
        private DateTime _userInactiveSince = DateTime.MinValue;
        public GetAllInactiveProfilesRequest() : base() { }
        /// <summary>
        /// Only userInactiveSince stays in this class; the other three arguments are forwarded in
        /// the order option, index, size.
        /// </summary>
        public GetAllInactiveProfilesRequest(ProfileAuthenticationOption profAuthOption,
            DateTime userInactiveSince,
            int pageIndex,
            int pageSize) : base(profAuthOption, pageIndex, pageSize) {
                _userInactiveSince = userInactiveSince;
        }
        /// <summary>
        /// Adds providerName as the last argument to the base constructor.
        /// </summary>
        public GetAllInactiveProfilesRequest(ProfileAuthenticationOption profAuthOption,
            DateTime userInactiveSince,
            int pageIndex,
            int pageSize,
            string providerName) : base(profAuthOption, pageIndex, pageSize, providerName) {
                _userInactiveSince = userInactiveSince;
        }
        public DateTime UserInactiveSince {
            get {
                return _userInactiveSince;
            }
            set {
                _userInactiveSince = value;
            }
        }
    }
}
