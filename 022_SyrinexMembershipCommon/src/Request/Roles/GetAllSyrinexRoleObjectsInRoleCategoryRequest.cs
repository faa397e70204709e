/*
 * Names a role category whose role objects are requested. It has the same shape as the other
 * by-category requests.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class GetAllSyrinexRoleObjectsInRoleCategoryRequest : BaseRequest {
        /// <summary>
        /// Empty string until set.
        /// </summary>
        private string _category = string.Empty;
        public GetAllSyrinexRoleObjectsInRoleCategoryRequest() : base() { }
        /// <summary>
        /// Passes true to the base constructor.
        /// </summary>
        public GetAllSyrinexRoleObjectsInRoleCategoryRequest(string category) : base(true) {
            _category = category;
        }
        /// <summary>
        /// Forwards providerName instead of the true flag.
        /// </summary>
        public GetAllSyrinexRoleObjectsInRoleCategoryRequest(string category,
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
