/*
 * Holds parallel inputs for adding users to roles: an array of user names and an array of role
 * names. The request is XML-serializable, with optional provider name.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class AddUsersToRolesRequest : BaseRequest {
        /// <summary>
        /// Both arrays have no initializer and are null until a constructor or setter fills them.
        /// </summary>
        private string[] _roles;
        private string[] _users;
        public AddUsersToRolesRequest() : base() { }
        /// <summary>
        /// Parameters come as users then roles, while the fields are assigned roles first; the
        /// order of assignment does not matter, but callers must keep the argument order.
        /// </summary>
        public AddUsersToRolesRequest(string[] users, string[] roles) : base(true) {
            _roles = roles;
            _users = users;
        }
        public AddUsersToRolesRequest(string[] users,
            string[] roles, string providerName) : base(providerName) {
                _roles = roles;
                _users = users;
        }
        public string[] Users {
            get {
                return _users;
            }
            set {
                _users = value;
            }
        }
        public string[] Roles {
            get {
                return _roles;
            }
            set {
                _roles = value;
            }
        }
    }
}
