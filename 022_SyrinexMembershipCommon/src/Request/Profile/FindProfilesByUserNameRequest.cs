/*
 * Adds a user name to the authentication option and page index and size kept by
 * BaseProfileRequest. The request is XML-serializable, and a variant constructor also forwards a
 * provider name.
 */
using System.Xml.Serialization;
using System.Web.Profile;
namespace Syrinex.Membership.Common.Request.Profile {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/profile")]
    public class FindProfilesByUserNameRequest : BaseProfileRequest {
        /// <summary>
        /// Starts as an empty string so a default-built request has a non-null name.
        /// </summary>
        private string _username = string.Empty;
        public FindProfilesByUserNameRequest() : base() { }
        /// <summary>
        /// The option and paging values go to the base; only username is stored here.
        /// </summary>
        public FindProfilesByUserNameRequest(ProfileAuthenticationOption profAuthOption,
            string username, int pageIndex, int pageSize) : base(profAuthOption, pageIndex, pageSize) {
                _username = username;
        }
        public FindProfilesByUserNameRequest(ProfileAuthenticationOption profAuthOption,
            string username,
            int pageIndex,
            int pageSize,
            string providerName) : base(profAuthOption, pageIndex, pageSize, providerName) {
                _username = username;
        }
        public string UserName {
            get {
                return _username;
            }
            set {
                _username = value;
            }
        }
    }
}
