/*
 * Request naming one role whose constructors only forward the role and optional provider name to
 * BaseRoleRequest.
 */
namespace Syrinex.Membership.Common.Request.Roles
{
    using System.Xml.Serialization;

    /// <summary>
    /// Changing this namespace changes the serialized XML that readers of these requests must
    /// match.
    /// </summary>
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class GetUsersInRoleRequest : BaseRoleRequest
    {
        public GetUsersInRoleRequest()
        {
        }
        public GetUsersInRoleRequest(string role)
            : base(role)
        {          
        }
        public GetUsersInRoleRequest(string role, string providerName)
            : base(role, providerName)
        {
        }
    }
   
}
