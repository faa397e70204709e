/*
 * Holds an array of user names and an array of role names for removing users from roles. It is
 * XML-serializable, with optional provider name.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class RemoveUsersFromRolesRequest : BaseRequest {
        /// <summary>
        /// Both arrays stay null until a constructor or setter fills them.
        /// </summary>
        private string[] _roles;
        private string[] _users;
        public RemoveUsersFromRolesRequest() : base() { }
        /// <summary>
        /// Arguments are users then roles; the arrays are stored by reference, so later edits by
        /// the caller show up here.
        /// </summary>
        public RemoveUsersFromRolesRequest(string[] users, string[] roles) : base(true) {
            _roles = roles;
            _users = users;
        }
        public RemoveUsersFromRolesRequest(string[] users,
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
