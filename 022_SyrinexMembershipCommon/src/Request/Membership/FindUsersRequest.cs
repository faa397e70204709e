/*
 * Request for a page of users with BaseMultiProfilesRequest criteria limited to one profile
 * name/value pair, plus three filter flags, a time window, a current UTC time, and sort and paging
 * settings, sent to a named provider.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class FindUsersRequest : BaseMultiProfilesRequest
	{

		/// <summary>
		/// A request built with the empty constructor starts with every flag false and the window
		/// at zero until the setters run.
		/// </summary>
		private bool _filterLockedOut = false;
		private bool _filterDisabled = false;
		private bool _filterOffline = false;
		private int _userOnlinetimeWin = 0;

		private PageArgs _pageArgs = new PageArgs();
		private String _sortCol = String.Empty;
		private String _sortOrder = String.Empty;
		/// <summary>
		/// DateTime.MinValue until set; the constructor takes the caller's value, so this class
		/// never reads the clock itself.
		/// </summary>
		private DateTime _currentUTC = DateTime.MinValue;


		public FindUsersRequest()
		{

		}

		/// <summary>
		/// Passes String.Empty for the base's user name and second profile pair, so only the first
		/// pair and the excluded roles reach the base; everything else lands in this class's
		/// fields.
		/// </summary>
		public FindUsersRequest(int pageIndex, int pageSize, string profilePropName, string profilePropValue, string[] excludeRoles, string sortCol, string sortOrder, bool filterLockedOut, bool filterDisabled, bool filterOffline, int userOnlineTimeWin, DateTime currentUTC, string providerName)
			: base(String.Empty, profilePropName, profilePropValue, String.Empty, String.Empty, excludeRoles, providerName)
		{
			_filterLockedOut = filterLockedOut;
			_filterDisabled = filterDisabled;
			_filterOffline = filterOffline;
			_userOnlinetimeWin = userOnlineTimeWin;

			_currentUTC = currentUTC;
			_sortCol = sortCol;
			_sortOrder = sortOrder;

			_pageArgs.PageIndex = pageIndex;
			_pageArgs.PageSize = pageSize;
		}

		public bool FilterLockedOut
		{
			get
			{
				return _filterLockedOut;
			}

			set
			{
				_filterLockedOut = value;
			}
		}

		public bool FilterDisabled
		{
			get
			{
				return _filterDisabled;
			}

			set
			{
				_filterDisabled = value;
			}
		}

		public bool FilterOffline
		{
			get
			{
				return _filterOffline;
			}

			set
			{
				_filterOffline = value;
			}
		}

		public int UserOnlineTimeWindow
		{
			get
			{
				return _userOnlinetimeWin;
			}

			set
			{
				_userOnlinetimeWin = value;
			}
		}

		public DateTime CurrentUTC
		{
			get
			{
				return _currentUTC;
			}

			set
			{
				_currentUTC = value;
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
