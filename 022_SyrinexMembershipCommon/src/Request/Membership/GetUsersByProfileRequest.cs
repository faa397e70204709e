/*
 * Request for a page of users matched on one profile property name and value, sent to a named
 * provider; it derives from BaseRequest rather than BaseMultiProfilesRequest, so it carries no
 * user name or excluded roles.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class GetUsersByProfileRequest : BaseRequest
	{
		private PageArgs _pageArgs = new PageArgs();
		private String _propertyName = String.Empty;
		private String _propertyValue = String.Empty;

		public GetUsersByProfileRequest()
		{

		}

		/// <summary>
		/// Paging arguments come first; the name and value are stored as given once the PageArgs
		/// index and size are set.
		/// </summary>
		public GetUsersByProfileRequest(int pageIndex, int pageSize, String propertyName, String propertyValue, string providerName)
			: base(providerName)
		{
			_pageArgs.PageIndex = pageIndex;
			_pageArgs.PageSize = pageSize;
			_propertyName = propertyName;
			_propertyValue = propertyValue;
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

		public String PropertyName
		{
			set
			{
				_propertyName = value;
			}
			get
			{
				return _propertyName;
			}
		}

		public String PropertyValue
		{
			set
			{
				_propertyValue = value;
			}
			get
			{
				return _propertyValue;
			}
		}

	}
}
