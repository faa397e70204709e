namespace Syrinex.Direct.DepositGateway.Configuration
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Xml.Serialization;
	using Syrinex.Direct.Utility;

	/// <summary>
	/// Represents Connectware interface specific configuration
	/// </summary>
	[Serializable]
	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public class MemoPostConfigConnectware : MemoPostConfigBase
	{
		/// <summary>
		/// User id issued by Connectware Gateway
		/// </summary>
		string _strUserId;

		/// <summary>
		/// User password issued by Connectware Gateway
		/// </summary>
		SecureString _strPassword = new SecureString();

		/// <summary>
		/// Contains the Memo Post Vendor Id Issued by the Connectware
		/// </summary>
		string _strVendorId;

		/// <summary>
		/// Contains the Memo Post Bank Number issued by the Connectware
		/// </summary>
		string _strBankNumber;

		/// <summary>
		/// Contains the Memo Post Float Value
		/// </summary>
		string _strFloatValue;

		/// <summary>
		/// Contains the Connectware Memo Post Transaction Code
		/// </summary>
		int _iTransactionCode;

		/// <summary>
		/// Contains the default override error level used to suppress some host errors
		/// </summary>
		int _overrideLevel;

		/// <summary>
		/// Cotains the default deposit category
		/// </summary>
		string _strDepositCategory;

		/// <summary>
		/// Contains the log type
		/// </summary>
		string _logType = "M";

		/// <summary>
		/// Contains the general ledger account
		/// </summary>
		string _glAccount;

		/// <summary>
		/// Contains the general ledger cost center
		/// </summary>
		string _glCostCenter;

		/// <summary>
		/// Contains the date when a password was last changed
		/// </summary>

		DateTime _lastPasswordChangedDate;

		/// <summary>
		/// Default constructor
		/// </summary>
		public MemoPostConfigConnectware()
		{
			// Only the default constructor sets the provider identity. The ObjectState constructor
			// of the base is not exposed here.
			ProviderType = MemoPostProviderType.Connectware;
			ProviderName = "Connectware";
		}
		/// <summary>
		/// Gets/Sets the Memo Post User Id
		/// </summary>
		[DisplayName("User Id")]
		[Category("Security"), Description("Specify user id provided by Connectware")]
		public string UserId { get { return _strUserId; } set { _strUserId = value; } }

		/// <summary>
		/// Gets/Sets the Memo Post Password
		/// </summary>
		[XmlIgnore]
		[DisplayName("User Password")]
		[Category("Security"), Description("Specify user password provided by Connectware")]
		[PasswordPropertyText(true)]
		public string Password
		{
			// The getter copies the SecureString into unmanaged ANSI memory, reads it into a
			// managed string, and zeroes and frees the block in finally. Any failure during the
			// copy yields an empty string.
			get
			{
				string strValue = "";
				if (_strPassword != null) {
					IntPtr ptr = IntPtr.Zero;
					try {
						ptr = Marshal.SecureStringToGlobalAllocAnsi(_strPassword);
						strValue = Marshal.PtrToStringAnsi(ptr);
					} catch (Exception) {
						strValue = "";
					} finally {
						// This runs even when allocation failed and ptr is still IntPtr.Zero.
						Marshal.ZeroFreeGlobalAllocAnsi(ptr);
					}
				}
				return strValue;
			}
			set
			{
				// The old value is always cleared first. A null, empty or whitespace-only value
				// therefore leaves no password, so a password made only of spaces is not kept.
				_strPassword.Clear();

				if (!string.IsNullOrWhiteSpace(value)) {
					foreach (char ch in value)
						_strPassword.AppendChar(ch);
				}
			}
		}

		/// <summary>
		/// Password has XmlIgnore, so this Base64 form is the only way the password reaches the
		/// serialized XML. Setting it from XML decodes the value and fills the SecureString again.
		/// </summary>
		[Browsable(false)]
		public string EncryptedPassword { get { return Encrypt(Password); } set { Password = Decrypt(value); } }

		/// <summary>
		/// Gets/Sets the Memo Post Vendor Id
		/// </summary>
		[DisplayName("Vendor ID")]
		[Category("Host Parameters"), Description("This will be the unique vendor id issued by Connectware to the financial institution")]
		public string VendorId { get { return _strVendorId; } set { _strVendorId = value; } }

		/// <summary>
		/// Gets/Sets the Memo Post Bank Number
		/// </summary>
		[DisplayName("Bank Number")]
		[Category("Host Parameters"), Description("Bank Number is the Metavante  processing organization id")]
		public string BankNumber { get { return _strBankNumber; } set { _strBankNumber = value; } }

		/// <summary>
		/// Gets/Sets the Memo Post Float Value
		/// </summary>
		[DisplayName("Float Value")]
		[Category("Host Parameters"), Description("Number of days a credit transaction amount should be floated. Must be specified when deposit category is specified. Creates a collectable float transaction for the number of days entered. If no days (0) are entered, credits will not be floated and funds would be immediately available. If any value (<>0) is entered, credits will be floated and funds will not be available for the number of days configured.")]
		public string FloatValue { get { return _strFloatValue; } set { _strFloatValue = value; } }

		/// <summary>
		/// Gets/Sets the Connectware Memo Post Transaction Code
		/// </summary>
		[DisplayName("Transaction Code")]
		[Category("Host Parameters"), Description("Dollar Transaction Code. Must be a valid Debit or Credit Transaction code.")]
		public int TransactionCode { get { return _iTransactionCode; } set { _iTransactionCode = value; } }

		/// <summary>
		/// Gets/Sets the Memo Post Deposit Category
		/// </summary>
		[DisplayName("Deposit Category")]
		[Category("Host Parameters"), Description("Availability category of deposited item. Can only be entered if number of days float is greater than zero. Unless left blank, an available float transaction (TC 586) will be generated. 1 Next day. 2 Local. 3 Local, nonclearinghouse. 4 Nonlocal. ")]
		public string DepositCategory { get { return _strDepositCategory; } set { _strDepositCategory = value; } }

		/// <summary>
		/// Gets/Sets the Memo Post Test Mode Flag
		/// </summary>
		[DisplayName("Test Mode")]
		[Category("Host Parameters"), Description("You can use this attribute to execute the memo posting in test mode. If in test mode, processing will result in the transaction processing normally until the end of the transaction when all of the database updates will be removed.")]
		public bool TestMode { get; set; }

		/// <summary>
		/// Gets/Sets the Memo Post Override Type
		/// </summary>
		[DisplayName("Override Level")]
		[Category("Host Parameters"), Description("Auto Override Level.  This value indicates which types of errors to override and force as success.")]
		public int OverrideLevel { get { return _overrideLevel; } set { _overrideLevel = value; } }

		/// <summary>
		/// The default is "M". The description lists M for memo post and L for live post.
		/// </summary>
		[DisplayName("Log Type")]
		[Category("Host Parameters"), Description("This value represents the type of posting. Use M for Memo Post and L for Live Post")]
		public string LogType { get { return _logType; } set { _logType = value; } }

		/// <summary>
		/// The description says this applies only to live post, that is LogType L.
		/// </summary>
		[DisplayName("General Ledger Account")]
		[Category("Host Parameters"), Description("Used only for Live Post.  GL Account number to be passed to Connectware for automatic GL entries.")]
		public string GLAccount { get { return _glAccount; } set { _glAccount = value; } }

		[DisplayName("General Ledger Cost Center")]
		[Category("Host Parameters"), Description("Used only for Live Post.  GL Cost Center associated with the GL Accountto be passed to Connectware for automatic GL entries.")]
		public string GLCostCenter { get { return _glCostCenter; } set { _glCostCenter = value; } }

		/// <summary>
		/// Its value is not updated by the Password setter in this class.
		/// </summary>
		[DisplayName("Last Password Changed Date")]
		[Category("Configuration"), Description("Used to track when the passowrd was last updated.")]
		public DateTime LastPasswordChangedDate { get { return _lastPasswordChangedDate; } set { _lastPasswordChangedDate = value; } }

		/// <summary>
		/// A serialization failure is written to trace and returns an empty string instead of
		/// throwing, so callers must treat an empty string as failure.
		/// </summary>
		public override string GetXmlConfiguration()
		{
			try {
				return XmlFactory.ToXmlString(this);
			} catch (Exception ex) {
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				return String.Empty;
			}
		}
	}
}
