using System.Threading;

namespace Syrinex.Membership.Common.Request
{
    /// <summary>
    /// Base of every request: the provider it is meant for (empty for the default one) and, when
    /// asked for, the name of the caller it is sent for.
    /// </summary>
    public class BaseRequest
    {
        public BaseRequest()
        {
            ProviderName = string.Empty;
        }

        public BaseRequest(string providerName)
        {
            ProviderName = providerName;
        }

        public BaseRequest(bool populateToken) : this()
        {
            if (populateToken && Thread.CurrentPrincipal != null)
            {
                Token = Thread.CurrentPrincipal.Identity.Name;
            }
        }

        public string ProviderName { get; set; }

        public string Token { get; set; }
    }
}
