/*
 * Pairs a user name with a privilege name for a membership check. The request is XML-serializable,
 * with optional provider name.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class IsUserInPrivilegeRequest : BaseRequest {
        /// <summary>
        /// Both strings start empty, not null.
        /// </summary>
        private string _user = string.Empty;
        private string _privilege = string.Empty;

        public IsUserInPrivilegeRequest() : base() { }
        /// <summary>
        /// User comes before privilege; both are strings, so swapping them compiles and checks the
        /// wrong pair.
        /// </summary>
        public IsUserInPrivilegeRequest(string user, string privilege) : base(true) {
            _user = user;
            _privilege = privilege;
        }

        /// <summary>
        /// Forwards providerName to BaseRequest in place of the true flag.
        /// </summary>
        public IsUserInPrivilegeRequest(string user, string privilege,
            string providerName) : base(providerName) {
                _user = user;
                _privilege = privilege;
        }
        public string User {
            get {
                return _user;
            }
            set {
                _user = value;
            }
        }
        public string Privilege {
            get {
                return _privilege;
            }
            set {
                _privilege = value;
            }
        }
    }
}
