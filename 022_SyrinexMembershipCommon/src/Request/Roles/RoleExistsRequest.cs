/*
 * Request naming one role to check, built for XML serialization, with state held entirely in
 * BaseRoleRequest.
 */
namespace Syrinex.Membership.Common.Request.Roles
{
    using System.Xml.Serialization;

    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class RoleExistsRequest : BaseRoleRequest
    {
        public RoleExistsRequest()
        {
        }
        public RoleExistsRequest(string role) : base(role)
        {
        }
        /// <summary>
        /// The provider name travels with the role to the base class unchanged.
        /// </summary>
        public RoleExistsRequest(string role, string providerName)
                : base(role, providerName)
        {
        }
    }
}
