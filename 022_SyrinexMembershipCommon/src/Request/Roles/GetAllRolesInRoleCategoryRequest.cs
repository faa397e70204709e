/*
 * Names a role category whose roles are requested. It has the same shape as the
 * privileges-by-category request.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class GetAllRolesInRoleCategoryRequest : BaseRequest {
        /// <summary>
        /// Empty string until set.
        /// </summary>
        private string _category = string.Empty;
        public GetAllRolesInRoleCategoryRequest() : base() { }
        /// <summary>
        /// Passes true to the base constructor.
        /// </summary>
        public GetAllRolesInRoleCategoryRequest(string category) : base(true) {
            _category = category;
        }
        public GetAllRolesInRoleCategoryRequest(string category,
            string providerName) : base(providerName) {
                _category = category;
        }
        public string Category {
            get {
                return _category;
            }
            set {
                _category = value;
            }
        }
    }
}
