/*
 * Pairs a role name held by BaseRoleRequest with a throw-on-populated flag. It has the same shape
 * as DeleteRoleAndRemoveFromCategoryRequest.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class DeleteRoleRequest : BaseRoleRequest {
        /// <summary>
        /// Defaults to false.
        /// </summary>
        private bool _throwOnPopulated;
        public DeleteRoleRequest() : base() { }
        public DeleteRoleRequest(string role, bool throwOnPopulated) : base(role) {
                _throwOnPopulated = throwOnPopulated;
        }
        /// <summary>
        /// Forwards both role and providerName to BaseRoleRequest.
        /// </summary>
        public DeleteRoleRequest(string role,
            bool throwOnPopulated,
            string providerName) : base(role, providerName) {
                _throwOnPopulated = throwOnPopulated;
        }
        public bool ThrowOnPopulated {
            get {
                return _throwOnPopulated;
            }
            set {
                _throwOnPopulated = value;
            }
        }
    }
}
