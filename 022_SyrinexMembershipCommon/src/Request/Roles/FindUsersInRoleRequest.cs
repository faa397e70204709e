/*
 * Pairs a role name held by BaseRoleRequest with a user name to match within that role.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class FindUsersInRoleRequest : BaseRoleRequest {
        /// <summary>
        /// Empty string until set.
        /// </summary>
        private string _user = string.Empty;
        public FindUsersInRoleRequest() : base() { }
        /// <summary>
        /// The role is the first argument and goes to the base; the user is stored here.
        /// </summary>
        public FindUsersInRoleRequest(string role,
            string user) : base(role) {
                _user = user;
        }
        public FindUsersInRoleRequest(string role,
            string user,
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
