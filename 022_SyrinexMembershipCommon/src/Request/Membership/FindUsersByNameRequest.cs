using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	/// <summary>
	/// Paged search for users by name.
	/// </summary>
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class FindUsersByNameRequest : BaseRequest
	{

		private string _name = String.Empty;
		private PageArgs _pageArgs = new PageArgs();

		public FindUsersByNameRequest()
		{

		}

		/// <summary>
		/// Page index and size are copied into the existing PageArgs without range checks.
		/// </summary>
		public FindUsersByNameRequest(string name, int pageIndex, int pageSize, string providerName)
			: base(providerName)
		{
			_name = name;
			_pageArgs.PageIndex = pageIndex;
			_pageArgs.PageSize = pageSize;
		}

		public string Name
		{
			set
			{
				_name = value;
			}
			get
			{
				return _name;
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
