/*
 * Pairs a role name, held by BaseRoleRequest, with a flag telling the receiver whether to throw
 * when the role is populated.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class DeleteRoleAndRemoveFromCategoryRequest : BaseRoleRequest {
        /// <summary>
        /// False unless set, so a default-built request carries the non-throwing choice.
        /// </summary>
        private bool _throwOnPopulated;
        public DeleteRoleAndRemoveFromCategoryRequest() : base() { }
        /// <summary>
        /// The role goes to the base; the flag is kept here.
        /// </summary>
        public DeleteRoleAndRemoveFromCategoryRequest(string role,
            bool throwOnPopulated) : base(role) {
                _throwOnPopulated = throwOnPopulated;
        }
        public DeleteRoleAndRemoveFromCategoryRequest(string role,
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
