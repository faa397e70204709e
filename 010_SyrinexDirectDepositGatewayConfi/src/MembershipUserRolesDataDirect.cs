/*
 * Carries a membership user's role data, extended with merchant, account, branch, dashboard,
 * reporting, locale and notification settings for the deposit gateway. The three constructors only
 * forward to the base class, so every member declared here starts at its field initializer or its
 * type default. Members are plain get/set pairs with no validation, so any value, including null,
 * can be assigned.
 */
namespace Syrinex.Direct.DepositGateway.Configuration
{
	using System;
	using System.Web.Security;
	using System.Xml.Serialization;
	using Syrinex.Direct.Utility;
	using Syrinex.Membership.Common;

	using System.Collections.Generic;

	[Serializable]
	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public class MembershipUserRolesDataDirect : MembershipUserRolesData
	{
		Guid _merchantId = Guid.Empty;
		/// <summary>
		/// Like _reportGroups below, this starts as an empty list rather than null, so a new
		/// instance can be enumerated at once; the setter swaps the reference, so assigning null
		/// removes that guarantee.
		/// </summary>
		List<MerchantAccount> _accounts = new List<MerchantAccount>();
		string _userNumber = "";
		string _defaultBranch = "";
		string _defaultBranchGroup = "";
		string _dashboardInstitution = "";
		List<UserReportGroup> _reportGroups = new List<UserReportGroup>();
		string _rolesCategory = "";
		string _merchantInstitution = "";
		string _emailSummaryType = "";

		public MembershipUserRolesDataDirect() { }

		/// <summary>
		/// Forwards the user to the base class; the members declared here keep their defaults.
		/// </summary>
		public MembershipUserRolesDataDirect(MembershipUser user) : base(user) { }

		public MembershipUserRolesDataDirect(MembershipUser user, MembershipCreateStatus status, List<string> roles) : base(user, status, roles) { }

		public Guid MerchantId
		{
			get { return _merchantId; }
			set { _merchantId = value; }
		}

		public List<MerchantAccount> Accounts
		{
			get { return _accounts; }
			set { _accounts = value; }
		}

		public string UserNumber
		{
			get { return _userNumber; }
			set { _userNumber = value; }
		}

		public string RolesCategory
		{
			get { return _rolesCategory; }
			set { _rolesCategory = value; }
		}

		/// <summary>
		/// Auto-properties such as this start null for strings and Guid.Empty for Guids, unlike the
		/// field-backed strings above, which start as empty strings.
		/// </summary>
		public string CompanyId { get; set; }

		public string PhoneNumbers { get; set; }

		public Guid ClientId { get; set; }

		public Guid MerchantLocationId { get; set; }

		public Guid MerchantScannerId { get; set; }

		public string MerchantScannerHost { get; set; }

		public string MerchantUserGeolocation { get; set; }

		public string TimeZone { get; set; }

		public string CultureInfo { get; set; }

		public string DateTimeFormat { get; set; }

		public string DefaultBranch
		{
			get { return _defaultBranch; }
			set { _defaultBranch = value; }
		}

		public string DefaultBranchGroup
		{
			get { return _defaultBranchGroup; }
			set { _defaultBranchGroup = value; }
		}

		public string DashboardInstitution
		{
			get { return _dashboardInstitution; }
			set { _dashboardInstitution = value; }
		}

		public List<UserReportGroup> ReportGroups
		{
			get { return _reportGroups; }
			set { _reportGroups = value; }
		}

		public string MerchantInstitution
		{
			get { return _merchantInstitution; }
			set { _merchantInstitution = value; }
		}

		public string EmailSummaryType
		{
			get { return _emailSummaryType; }
			set { _emailSummaryType = value; }
		}

		public string UserNotificationPreference { get; set; }
	}
}
