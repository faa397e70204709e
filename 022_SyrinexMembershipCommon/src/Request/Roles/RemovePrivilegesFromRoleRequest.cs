/*
 * Pairs a role name, passed to BaseRoleRequest, with the list of privileges to remove from it.
 * Provider name is optional.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class RemovePrivilegesFromRoleRequest : BaseRoleRequest {
        /// <summary>
        /// Starts as an empty list; constructors replace it with the caller's list reference, which
        /// may be null.
        /// </summary>
        private List<string> _privileges = new List<string>();
        public RemovePrivilegesFromRoleRequest() : base() { }
        /// <summary>
        /// The role goes to the base; the list is kept by reference, not copied.
        /// </summary>
        public RemovePrivilegesFromRoleRequest(List<string> privileges,
            string role) : base(role) {
                _privileges = privileges;
        }
        public RemovePrivilegesFromRoleRequest(List<string> privileges,
            string role,
            string providerName) : base(role, providerName) {
                _privileges = privileges;
        }
        public List<string> Privileges {
            get {
                return _privileges;
            }
            set {
                _privileges = value;
            }
        }
    }
}
