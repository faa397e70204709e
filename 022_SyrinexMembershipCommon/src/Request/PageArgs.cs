namespace Syrinex.Membership.Common.Request
{
    /// <summary>
    /// Page index and size of a paged request.
    /// </summary>
    public class PageArgs
    {
        public int PageIndex { get; set; }

        public int PageSize { get; set; }
    }
}
