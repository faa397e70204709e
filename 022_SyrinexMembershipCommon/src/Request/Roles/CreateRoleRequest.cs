using System.Xml.Serialization;

namespace Syrinex.Membership.Common.Request.Roles
{
    /// <summary>
    /// Create role request.
    /// </summary>
    [XmlType(Namespace = @"http://schemas.vendor.example/security/membership/request/roles")]
    public class CreateRoleRequest : BaseRoleRequest
    {
        #region Construct

        /// <summary>
        /// Create role request.
        /// </summary>
        public CreateRoleRequest()
        {
        }

        /// <summary>
        /// Create role request.
        /// </summary>
        /// <param name="role">The role is to create.</param>
        public CreateRoleRequest(string role) : base(role)
        {
        }

        /// <summary>
        /// Create role request.
        /// </summary>
        /// <param name="role">The role is to create.</param>
        /// <param name="providerName">The role provider name.</param>
        public CreateRoleRequest(string role, string providerName) : base(role, providerName)
        {
        }

        #endregion
    }
}
