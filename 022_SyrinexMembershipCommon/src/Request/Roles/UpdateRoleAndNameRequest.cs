/*
 * Carries a role update. The old role name goes to BaseRoleRequest, and the replacement is held as
 * a SyrinexRole object.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class UpdateRoleAndNameRequest : BaseRoleRequest {
        /// <summary>
        /// Null until a constructor or the setter assigns it.
        /// </summary>
        private SyrinexRole _role;
        public UpdateRoleAndNameRequest() : base() { }
        /// <summary>
        /// oldRole fills the base role name, so the base's role value is the old name, not the new
        /// one.
        /// </summary>
        public UpdateRoleAndNameRequest(SyrinexRole role,
            string oldRole) : base(oldRole) {
                _role = role;
        }
        public UpdateRoleAndNameRequest(SyrinexRole role,
            string oldRole,
            string providerName) : base(oldRole, providerName) {
                _role = role;
        }
        public SyrinexRole UpdatedRole {
            get {
                return _role;
            }
            set {
                _role = value;
            }
        }
    }
}
