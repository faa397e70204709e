/*
 * Request naming one user for XML serialization; each constructor defers to BaseUserRequest.
 */
namespace Syrinex.Membership.Common.Request.Roles
{
    using System.Xml.Serialization;
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/roles")]
    public class GetRolesForUserRequest : BaseUserRequest
    {
        public GetRolesForUserRequest()
        {
        }
        /// <summary>
        /// Passes an explicit empty provider name to the two-argument base constructor, unlike the
        /// one-argument role requests.
        /// </summary>
        public GetRolesForUserRequest(string username) : base(username, string.Empty)
        {
        }
        public GetRolesForUserRequest(string username, string providerName) : base(username, providerName)
        {
        }
    }
}
