namespace Syrinex.Membership.Common.Request
{
    /// <summary>
    /// Base of the requests about one user.
    /// </summary>
    public class BaseUserRequest : BaseRequest
    {
        public BaseUserRequest()
        {
        }

        public BaseUserRequest(string userName, string providerName) : base(providerName)
        {
            UserName = userName;
        }

        public string UserName { get; set; }
    }
}
