namespace Syrinex.Direct.DepositGateway.Configuration
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Xml.Serialization;
	using Syrinex.Direct.Utility;

	/// <summary>
	/// Represents Horizon interface specific configuration
	/// </summary>
	[Serializable]
	[XmlType(Namespace = "http://schemas.solnero.com/direct/depositgateway/config")]
	public class MemoPostConfigHorizon : MemoPostConfigBase
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public MemoPostConfigHorizon()
		{
			// The release defaults to "2017_01" until stored XML or a caller replaces it.
			ProviderType = MemoPostProviderType.Horizon;
			ProviderName = "Horizon";
			Release = "2017_01";
		}
		/// <summary>
		/// Gets/Sets the Memo Post User Id
		/// </summary>
		[DisplayName("User Id")]
		[Category("Security"), Description("Specify user id provided by Horizon")]
		public string UserName { get; set; }

		/// <summary>
		/// Gets/Sets the Memo Post Password
		/// </summary>
		[XmlIgnore]
		[DisplayName("User Password")]
		[Category("Security"), Description("Specify user password provided by Horizon")]
		[PasswordPropertyText(true)]
		public string Password
		{
			// The password is read through unmanaged ANSI memory, which is zeroed and freed in
			// finally. Any failure during the copy returns an empty string.
			get
			{
				string strValue = "";
				if (_pwd != null) {
					IntPtr ptr = IntPtr.Zero;
					try {
						ptr = Marshal.SecureStringToGlobalAllocAnsi(_pwd);
						strValue = Marshal.PtrToStringAnsi(ptr);
					} catch (Exception) {
						strValue = "";
					} finally {
						Marshal.ZeroFreeGlobalAllocAnsi(ptr);
					}
				}
				return strValue;
			}
			set
			{
				// The setter clears first. Null or whitespace-only input leaves the password
				// empty.
				_pwd.Clear();

				if (!string.IsNullOrWhiteSpace(value)) {
					foreach (char ch in value)
						_pwd.AppendChar(ch);
				}
			}
		}
		/// <summary>
		/// This is declared after Password but is still initialized by its field initializer before
		/// the constructor body runs, so Password never sees it null.
		/// </summary>
		SecureString _pwd = new SecureString();
		/// <summary>
		/// The password reaches XML only through this Base64 form, because Password is XmlIgnore.
		/// </summary>
		[Browsable(false)]
		public string EncryptedPassword { get { return Encrypt(Password); } set { Password = Decrypt(value); } }

		/// <summary>
		/// Gets/Sets the host interface release id
		/// </summary>
		[DisplayName("Release")]
		[Category("Host Parameters"), Description("Host interface release id (ie: 2017_01)")]
		public string Release { get; set; }

		/// <summary>
		/// Gets/Sets the host server name
		/// </summary>
		[DisplayName("ServerName")]
		[Category("Host Parameters"), Description("Host server's server name or IP address")]
		public string ServerName { get; set; }

		/// <summary>
		/// Gets/Sets the host server port
		/// </summary>
		[DisplayName("Port")]
		[Category("Host Parameters"), Description("Host server's port number")]
		public int Port { get; set; }

		/// <summary>
		/// Gets/Sets the Memo Post Transaction Code
		/// </summary>
		[DisplayName("Transaction Code")]
		[Category("Host Parameters"), Description("Dollar Transaction Code. Must be a valid Debit or Credit Transaction code.")]
		public int TransactionCode { get; set; }

		/// <summary>
		/// Gets/Sets the Memo Post Application Code
		/// </summary>
		[DisplayName("Application Code")]
		[Category("Host Parameters"), Description("Availability category of deposited item. Can only be entered if number of days float is greater than zero. Unless left blank, an available float transaction (TC 586) will be generated. 1 Next day. 2 Local. 3 Local, nonclearinghouse. 4 Nonlocal. ")]
		public string ApplicationCode { get; set; }

		/// <summary>
		/// Gets/Sets the percentage of immediately available amount
		/// </summary>
		[DisplayName("Available Amount")]
		[Category("Host Parameters"), Description("Percentage of immediately available amount.")]
		public int AvailableAmount { get; set; }

		[DisplayName("SSL Enabled")]
		[Category("Host Parameters"), Description("Enable / Disable SSl Communication.")]
		public bool SSLEnabled { get; set; }

		/// <summary>
		/// A failure is traced and returned as an empty string instead of an exception.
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
