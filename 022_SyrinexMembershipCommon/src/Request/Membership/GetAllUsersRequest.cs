/*
 * Request for a page of all users from a named provider; the PageArgs exists from construction, so
 * the constructor sets only its index and size.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class GetAllUsersRequest : BaseRequest
	{
		private PageArgs _pageArgs = new PageArgs();

		public GetAllUsersRequest()
		{

		}

		public GetAllUsersRequest(int pageIndex, int pageSize, string providerName)
			: base(providerName)
		{
			_pageArgs.PageIndex = pageIndex;
			_pageArgs.PageSize = pageSize;
		}

		public PageArgs Paging
		{
			set { _pageArgs = value; }
			get { return _pageArgs; }
		}

	}
}
