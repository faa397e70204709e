/*
 * Request naming one role for XML serialization; each constructor hands the role and optional
 * provider name straight to BaseRoleRequest.
 */
namespace Syrinex.Membership.Common.Request.Roles
{
    using System.Xml.Serialization;

    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class GetPrivilegesInRoleRequest : BaseRoleRequest
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild the request.
        /// </summary>
        public GetPrivilegesInRoleRequest()
        {
        }
        public GetPrivilegesInRoleRequest(string role)
            : base(role)
        {
        }
        public GetPrivilegesInRoleRequest(string role, string providerName)
                : base(role, providerName)
        {
        }
    }
}
