/*
 * Gathers the settings a merchant client receives into one XML-serializable object: the merchant,
 * its locations, device, IQA and display configuration, institution, work types, zipped binary
 * content, roles, accounts and approval profile. Members are plain get/set over private fields;
 * arrays and most references start null, while several lists start empty. Role checks work on
 * MerchantRoles, a list of role names as strings. GetMerchantRoles parses those names into
 * MerchantRoles enum values, HasMerchantRoles compares against that parsed sequence, and each
 * In...Role method looks up one enum name directly in the string list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	/// <summary>
	/// Configuration settings for a merchant user interface
	/// </summary>
	[DebuggerDisplay("Merchant = {Merchant}, Locations = {Locations}, DeviceConfig = {DeviceConfig}, Institution = {Institution}, NoSslPort = {NoSslPort}, SortPatternZip = {SortPatternZip}, MerchantGroupName = {MerchantGroupName}, MerchantRoles = {MerchantRoles}, ApprovalProfileConfig = {ApprovalProfileConfig}, ExtendedAttributes = {ExtendedAttributes}, ExtendedElements = {ExtendedElements}")]
	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public class MerchantSmartClientConfiguration : XmlExtendable
	{
		private CorrectionView _correctionView;
		private bool _inlineCorrection;
		private Merchant _merchant;
		private DeviceConfiguration _deviceConfig;
		private IqaConfiguration _iqaConfig;
		private Institution _institution;
		private DisplayConfiguration _dispalyConfig;
		/// <summary>
		/// Lists start empty, while arrays such as _locations and _merchantAccountsAll start null.
		/// </summary>
		private List<Direct.WorkType> _workTypes = new List<Direct.WorkType>();
		private MerchantLocation[] _locations;
		/// <summary>
		/// Defaults to 80 until set.
		/// </summary>
		private int _noSslPort = 80;
		private byte[] _sortPatternZip;
		private byte[] _reportsZip;
		private byte[] _recoTemplate;
		private string _merchantGroupName;
		/// <summary>
		/// Role names as strings; GetMerchantRoles requires every entry to parse as a MerchantRoles
		/// value.
		/// </summary>
		private List<string> _merchantRoles = new List<string>();
		private string _helpUrl = string.Empty;
		private bool _bocEnabled = false;
		private bool _allowPasswordConfiguration = false;
		private MerchantAccount[] _merchantAccountsAll;
		private List<DuplicateOptOutAccount> _duplicateOptOutAccounts = new List<DuplicateOptOutAccount>();
		private XmlNode[] _announcements;
		private int _intelKeyRetentionDays;
		private ApprovalProfile _approvalProfileConfig;

		public MerchantSmartClientConfiguration()
			: base()
		{ }

		public XmlNode[] Announcements
		{
			get { return _announcements; }
			set { _announcements = value; }
		}

		public int IntelKeyRetentionDays
		{
			get { return _intelKeyRetentionDays; }
			set { _intelKeyRetentionDays = value; }
		}

		public bool AllowPasswordConfiguration
		{
			get { return _allowPasswordConfiguration; }
			set { _allowPasswordConfiguration = value; }
		}

		public CorrectionView CorrectionView
		{
			get { return _correctionView; }
			set { _correctionView = value; }
		}

		public MerchantLocation[] Locations
		{
			get { return _locations; }
			set { _locations = value; }
		}
		public List<Direct.WorkType> WorkTypes
		{
			get { return _workTypes; }
			set { _workTypes = value; }
		}

		public Merchant Merchant
		{
			get { return _merchant; }
			set { _merchant = value; }
		}
		public DeviceConfiguration DeviceConfig
		{
			get { return _deviceConfig; }
			set { _deviceConfig = value; }
		}
		public IqaConfiguration IqaConfig
		{
			get { return _iqaConfig; }
			set { _iqaConfig = value; }
		}

		public Institution Institution
		{
			get { return _institution; }
			set { _institution = value; }
		}

		/// <summary>
		/// Backed by _dispalyConfig; XmlSerializer uses the property name DisplayConfig.
		/// </summary>
		public DisplayConfiguration DisplayConfig
		{
			get { return _dispalyConfig; }
			set { _dispalyConfig = value; }
		}

		public int NoSslPort
		{
			get { return _noSslPort; }
			set { _noSslPort = value; }
		}
		public byte[] SortPatternZip
		{
			get { return _sortPatternZip; }
			set { _sortPatternZip = value; }
		}

		public bool InlineCorrection
		{
			get { return _inlineCorrection; }
			set { _inlineCorrection = value; }
		}
		public byte[] ReportsZip
		{
			get { return _reportsZip; }
			set { _reportsZip = value; }
		}
		public byte[] RecoTemplate
		{
			get { return _recoTemplate; }
			set { _recoTemplate = value; }
		}
		public string MerchantGroupName
		{
			get { return _merchantGroupName; }
			set { _merchantGroupName = value; }
		}

		public List<string> MerchantRoles
		{
			get { return _merchantRoles; }
			set { _merchantRoles = value; }
		}

		public string HelpUrl
		{
			get { return _helpUrl; }
			set { _helpUrl = value; }
		}

		public bool BocEnabled
		{
			get { return _bocEnabled; }
			set { _bocEnabled = value; }
		}

		public MerchantAccount[] MerchantAccountsAll
		{
			get { return _merchantAccountsAll; }
			set { _merchantAccountsAll = value; }
		}

		public ApprovalProfile ApprovalProfileConfig
		{
			get { return _approvalProfileConfig; }
			set { _approvalProfileConfig = value; }
		}

		public List<DuplicateOptOutAccount> DuplicateOptOutAccounts
		{
			get { return _duplicateOptOutAccounts; }
			set { _duplicateOptOutAccounts = value; }
		}

		/// <summary>
		/// True when at least one requested role appears in GetMerchantRoles, and false when called
		/// with no arguments. The role list is parsed again for each requested role. Example: with
		/// MerchantRoles = ["MerchantOperator"], HasMerchantRoles(MerchantAdministrator,
		/// MerchantOperator) fails on the first, matches the second, and returns true.
		/// </summary>
		public bool HasMerchantRoles(params MerchantRoles[] roles)
		{
			return roles.Any(r1 => GetMerchantRoles().Any(r2 => r1 == r2));
		}
		/// <summary>
		/// Enum.Parse is case-sensitive here and throws ArgumentException for an entry that is
		/// neither a MerchantRoles name nor a number. Because the query is lazy, that exception
		/// surfaces when the result is enumerated, not when this method returns. OfType unboxes
		/// each parsed value back to MerchantRoles.
		/// </summary>
		public IEnumerable<MerchantRoles> GetMerchantRoles()
		{
			return MerchantRoles.Select(r => (object)Enum.Parse(typeof(MerchantRoles), r)).OfType<MerchantRoles>();
		}

		/// <summary>
		/// List.Contains compares strings exactly, so a differently cased name such as
		/// "merchantadministrator" does not match; the same holds for the other In...Role methods.
		/// A null MerchantRoles list makes each of them throw.
		/// </summary>
		public bool InMerchantAdminRole()
		{
			return MerchantRoles.Contains(Configuration.MerchantRoles.MerchantAdministrator.ToString());
		}

		public bool InMerchantOperatorRole()
		{
			return MerchantRoles.Contains(Configuration.MerchantRoles.MerchantOperator.ToString());
		}

		public bool InMerchantReviewerRole()
		{
			return MerchantRoles.Contains(Configuration.MerchantRoles.MerchantReviewer.ToString());
		}

		public bool InMerchantDepositorRole()
		{
			return MerchantRoles.Contains(Configuration.MerchantRoles.MerchantDepositor.ToString());
		}

		public bool InMerchantSupervisorRole()
		{
			return MerchantRoles.Contains(Configuration.MerchantRoles.MerchantSupervisor.ToString());
		}

		public bool InMerchantApproverRole()
		{
			return MerchantRoles.Contains(Configuration.MerchantRoles.MerchantApprover.ToString());
		}
	}
}
