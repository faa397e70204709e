/*
 * Names a user whose privileges are requested. The request is XML-serializable, with optional
 * provider name.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class GetPrivilegesForUserRequest : BaseRequest {
        /// <summary>
        /// Empty string until set.
        /// </summary>
        private string _user = string.Empty;
        public GetPrivilegesForUserRequest() : base() { }
        /// <summary>
        /// Passes true to the base constructor.
        /// </summary>
        public GetPrivilegesForUserRequest(string user) : base(true) {
            _user = user;
        }
        /// <summary>
        /// Forwards providerName instead.
        /// </summary>
        public GetPrivilegesForUserRequest(string user, string providerName) : base(providerName) {
            _user = user;
        }
        public string User {
            get {
                return _user;
            }
            set {
                _user = value;
            }
        }
    }
}
