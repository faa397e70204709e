/*
 * Request for a page of users matched through BaseMultiProfilesRequest criteria, adding paging
 * plus a sort column and order, sent to a named provider.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class FindUsersByMultiProfilesRequest : BaseMultiProfilesRequest
	{

		/// <summary>
		/// The PageArgs instance exists from construction, so the constructor only fills in its
		/// index and size; the sort strings start empty.
		/// </summary>
		private PageArgs _pageArgs = new PageArgs();
		private String _sortCol = String.Empty;
		private String _sortOrder = String.Empty;


		public FindUsersByMultiProfilesRequest()
		{

		}

		/// <summary>
		/// Paging arguments come first, then the user name, two profile name/value pairs and
		/// excluded roles for the base, then sort column and order.
		/// </summary>
		public FindUsersByMultiProfilesRequest(int pageIndex, int pageSize, string username, string profilePropName, string profilePropValue, string profilePropName2, string profilePropValue2, string[] excludeRoles, string sortCol, string sortOrder, string providerName)
			: base(username, profilePropName, profilePropValue, profilePropName2, profilePropValue2, excludeRoles, providerName)
		{
			_pageArgs.PageIndex = pageIndex;
			_pageArgs.PageSize = pageSize;
			_sortCol = sortCol;
			_sortOrder = sortOrder;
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

		public String SortColumn
		{
			set
			{
				_sortCol = value;
			}
			get
			{
				return _sortCol;
			}
		}

		public String SortOrder
		{
			set
			{
				_sortOrder = value;
			}
			get
			{
				return _sortOrder;
			}
		}

	}
}
