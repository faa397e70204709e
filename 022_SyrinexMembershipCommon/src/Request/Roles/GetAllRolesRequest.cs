/*
 * Requests all roles, with no fields of its own. It offers the three base constructor forms
 * directly.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Roles {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class GetAllRolesRequest : BaseRequest {
        public GetAllRolesRequest() : base() { }
        /// <summary>
        /// Passes the caller's flag straight through; the other requests pass a fixed true here.
        /// </summary>
        public GetAllRolesRequest(bool populateToken) : base(populateToken) { }
        public GetAllRolesRequest(string providerName) : base(providerName) { }
    }
}
