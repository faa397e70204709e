/*
 * Carries the profile authentication option and the page to fetch. Every constructor sets Paging
 * to a new PageArgs.
 */
using System.Web.Profile;

namespace Syrinex.Membership.Common.Request
{
    /// <summary>
    /// Base of the paged profile requests.
    /// </summary>
    public class BaseProfileRequest : BaseRequest
    {
        /// <summary>
        /// Leaves the provider empty and the paging at index 0 and size 0.
        /// </summary>
        public BaseProfileRequest()
        {
            Paging = new PageArgs();
        }

        /// <summary>
        /// base(true) leaves the provider empty and sets Token to the current principal's name.
        /// </summary>
        public BaseProfileRequest(ProfileAuthenticationOption profAuthOption, int pageIndex, int pageSize) : base(true)
        {
            ProfAuthOption = profAuthOption;
            Paging = new PageArgs { PageIndex = pageIndex, PageSize = pageSize };
        }

        /// <summary>
        /// Targets the named provider and leaves Token null.
        /// </summary>
        public BaseProfileRequest(ProfileAuthenticationOption profAuthOption, int pageIndex, int pageSize, string providerName) : base(providerName)
        {
            ProfAuthOption = profAuthOption;
            Paging = new PageArgs { PageIndex = pageIndex, PageSize = pageSize };
        }

        public ProfileAuthenticationOption ProfAuthOption { get; set; }

        public PageArgs Paging { get; set; }
    }
}
