/*
 * Pairs a user name with a role name for a membership check. The role is held by BaseRoleRequest.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class IsUserInRoleRequest : BaseRoleRequest {
        /// <summary>
        /// Empty string until set.
        /// </summary>
        private string _user = string.Empty;
        public IsUserInRoleRequest() : base() { }
        /// <summary>
        /// User comes first here, while the other role requests take role first; the role goes to
        /// the base.
        /// </summary>
        public IsUserInRoleRequest(string user, string role) : base(role) {
                _user = user;
        }
        public IsUserInRoleRequest(string user, string role,
            string providerName) : base(role, providerName) {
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
