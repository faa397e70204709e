/*
 * Request for a page of users matched by email, sent to a named provider.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class FindUsersByEmailRequest : BaseRequest
	{

		private string _email = String.Empty;
		/// <summary>
		/// Created here so the constructor can set PageIndex and PageSize on it; assigning Paging
		/// replaces the instance, possibly with null.
		/// </summary>
		private PageArgs _pageArgs = new PageArgs();

		public FindUsersByEmailRequest()
		{

		}

		public FindUsersByEmailRequest(string email, int pageIndex, int pageSize, string providerName)
			: base(providerName)
		{
			_email = email;
			_pageArgs.PageIndex = pageIndex;
			_pageArgs.PageSize = pageSize;
		}

		public string Email
		{
			set
			{
				_email = value;
			}
			get
			{
				return _email;
			}
		}

		public PageArgs Paging
		{
			set
			{
				_pageArgs = value;
			}
			get
			{
				return _pageArgs;
			}
		}

	}
}
