/*
 * Carries one role name. The one-argument constructor also records the caller's name as Token and
 * leaves the provider empty.
 */
namespace Syrinex.Membership.Common.Request
{
    /// <summary>
    /// Base of the requests about one role.
    /// </summary>
    public class BaseRoleRequest : BaseRequest
    {
        public BaseRoleRequest()
        {
        }

        public BaseRoleRequest(string role) : base(true)
        {
            Role = role;
        }

        public BaseRoleRequest(string role, string providerName) : base(providerName)
        {
            Role = role;
        }

        public string Role { get; set; }
    }
}
