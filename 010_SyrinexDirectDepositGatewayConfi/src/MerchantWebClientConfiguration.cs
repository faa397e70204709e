/*
 * Holds the settings a merchant web client receives as one XML-serializable object. These are the
 * merchant and its locations, custom fields, device, display and IQA configuration, two feature
 * flags, a deposit history limit, the approval profile, and the institution's id, time zone,
 * culture and date-time format strings. Every member is a plain get/set with no checks.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	/// <summary>
	/// Configuration settings for a merchant user interface
	/// </summary>
	[Serializable]
	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public class MerchantWebClientConfiguration : XmlExtendable
	{
		private CustomFieldGroupEx _customFields;
		private DeviceConfiguration _deviceConfig;
		private DisplayConfiguration _displayConfig;
		private IqaConfiguration _iqaConfig;
		private Merchant _merchant;
		/// <summary>
		/// Starts null, unlike the lists in the smart client configuration, so it needs a null
		/// check before iterating.
		/// </summary>
		private List<MerchantLocation> _merchantLocations;
		private bool _bocEnabled = false;
		private bool _achDecisioningEnabled = false;
		/// <summary>
		/// 0 until set; nothing here gives zero or negative values any special meaning.
		/// </summary>
		private int _depositHistoryDayLimit;
		private Guid _institutionId = Guid.Empty;
		private ApprovalProfile _approvalProfileConfig;
		/// <summary>
		/// Time zone, culture and date-time format are kept as strings and start null; nothing here
		/// parses or validates them.
		/// </summary>
		private string _institutionTimezone;

		public MerchantWebClientConfiguration()
			: base()
		{ }

		public Guid InstitutionId
		{
			get { return _institutionId; }
			set { _institutionId = value; }
		}

		public CustomFieldGroupEx CustomFields
		{
			get { return _customFields; }
			set { _customFields = value; }
		}

		public DeviceConfiguration DeviceConfig
		{
			get { return _deviceConfig; }
			set { _deviceConfig = value; }
		}

		public DisplayConfiguration DisplayConfig
		{
			get { return _displayConfig; }
			set { _displayConfig = value; }
		}

		public IqaConfiguration IqaConfig
		{
			get { return _iqaConfig; }
			set { _iqaConfig = value; }
		}

		public Merchant Merchant
		{
			get { return _merchant; }
			set { _merchant = value; }
		}

		public List<MerchantLocation> MerchantLocations
		{
			get { return _merchantLocations; }
			set { _merchantLocations = value; }
		}

		public bool BocEnabled
		{
			get { return _bocEnabled; }
			set { _bocEnabled = value; }
		}

		public bool AchDecisioningEnabled
		{
			get { return _achDecisioningEnabled; }
			set { _achDecisioningEnabled = value; }
		}

		public int DepositHistoryDayLimit
		{
			get { return _depositHistoryDayLimit; }
			set { _depositHistoryDayLimit = value; }
		}

		public ApprovalProfile ApprovalProfileConfig
		{
			get { return _approvalProfileConfig; }
			set { _approvalProfileConfig = value; }
		}

		public string InstitutionTimeZone
		{
			get { return _institutionTimezone; }
			set { _institutionTimezone = value; }
		}
		public string InstitutionCultureInfo { get; set; }
		public string InstitutionDateTimeFormat { get; set; }
	}
}
