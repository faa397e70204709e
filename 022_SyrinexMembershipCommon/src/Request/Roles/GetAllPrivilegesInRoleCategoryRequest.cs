/*
 * Names a role category whose privileges are requested. The request is XML-serializable, with
 * optional provider name.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class GetAllPrivilegesInRoleCategoryRequest : BaseRequest {
        /// <summary>
        /// Empty string until set.
        /// </summary>
        private string _category = string.Empty;
        public GetAllPrivilegesInRoleCategoryRequest() : base() { }
        /// <summary>
        /// Passes true to the base constructor and no provider name.
        /// </summary>
        public GetAllPrivilegesInRoleCategoryRequest(string category) : base(true) {
            _category = category;
        }
        public GetAllPrivilegesInRoleCategoryRequest(string category,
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
