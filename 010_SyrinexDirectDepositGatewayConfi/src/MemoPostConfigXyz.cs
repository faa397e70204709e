/*
 * Holds the Xyz memo-post provider settings: login, application id, control number, float days and
 * transaction code. The password lives in a SecureString and is exposed as plain text through
 * Password, which is excluded from XML, so EncryptedPassword carries it through serialization as
 * Base64. GetXmlConfiguration writes the whole object to XML, and
 * MemoPostHelper.GetMemoPostXyzConfig reads such XML back, falling back to a default instance on
 * failure.
 */
namespace Syrinex.Direct.DepositGateway.Configuration
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Xml.Serialization;
	using Syrinex.Direct.Utility;

	[Serializable]
	[XmlType(Namespace = @"http://schemas.solnero.com/direct/depositgateway/config")]
	public class MemoPostConfigXyz : MemoPostConfigBase
	{
		/// <summary>
		/// Login user id
		/// </summary>
		string _strLoginId;

		/// <summary>
		/// Login user password
		/// </summary>
		SecureString _strPassword = new SecureString();

		/// <summary>
		/// Login user application id
		/// </summary>
		string _strAppId;

		/// <summary>
		/// Contains the control number
		/// </summary>
		string _strControlNumber;

		/// <summary>
		/// Contains the transaction code
		/// </summary>
		int _iTransCode;

		/// <summary>
		/// Contains the float days
		/// </summary>
		int _iFloatDays;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public MemoPostConfigXyz()
		{
			// Replaces the None type set by the base constructor; ProviderName is also what the
			// base ToString returns.
			ProviderType = MemoPostProviderType.XyzProvider;
			ProviderName = "XyzProvider";
		}

		/// <summary>
		/// Gets/Sets the Memo Post User Id
		/// </summary>
		[DisplayName("Login Id")]
		[Category("Security"), Description("Specify user id provided by Xyz")]
		public string UserId { get { return _strLoginId; } set { _strLoginId = value; } }

		/// <summary>
		/// Gets/Sets the Memo Post Password
		/// </summary>
		[XmlIgnore]
		[DisplayName("User Password")]
		[Category("Security"), Description("Specify user password provided by Xyz")]
		[PasswordPropertyText(true)]
		public string Password
		{
			get
			{
				string strValue = "";
				if (_strPassword != null) {
					IntPtr ptr = IntPtr.Zero;
					try {
						// Copies the secure text into an unmanaged ANSI buffer and then into a
						// managed string; the finally block zeroes and frees that buffer, and any
						// failure during the copy yields an empty string.
						ptr = Marshal.SecureStringToGlobalAllocAnsi(_strPassword);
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
				// Clearing first makes each assignment replace the stored value rather than append
				// to it; null, empty or whitespace-only input leaves the password empty, while any
				// other value keeps every character, including surrounding spaces.
				_strPassword.Clear();

				if (!string.IsNullOrWhiteSpace(value)) {
					foreach (char ch in value)
						_strPassword.AppendChar(ch);
				}
			}
		}

		[DisplayName("Application ID")]
		[Category("Host Parameters"), Description("This will be the unique vendor id issued by Connectware to the financial institution")]
		public string AppId { get { return _strAppId; } set { _strAppId = value; } }

		[DisplayName("Control Number")]
		[Category("Host Parameters"), Description("Bank Number is the Metavante  processing organization id")]
		public string ControlNumber { get { return _strControlNumber; } set { _strControlNumber = value; } }

		/// <summary>
		/// Gets/Sets the Memo Post Float Days
		/// </summary>
		[DisplayName("Float Days")]
		[Category("Host Parameters"), Description("Number of days a credit transaction amount should be floated. Creates a collectable float transaction for the number of days entered. If no days (0) are entered, credits will not be floated and funds would be immediately available. If any value (<>0) is entered, credits will be floated and funds will not be available for the number of days configured.")]
		public int FloatDays { get { return _iFloatDays; } set { _iFloatDays = value; } }

		/// <summary>
		/// Gets/Sets the Memo Post Transaction Code
		/// </summary>
		[DisplayName("Trans Code")]
		[Category("Host Parameters"), Description("Dollar Transaction Code. Must be a valid Debit or Credit Transaction code.")]
		public int TransCode { get { return _iTransCode; } set { _iTransCode = value; } }

		/// <summary>
		/// Stores the Base64 of the password's ASCII bytes, so "abc" is stored as "YWJj", and
		/// characters above 127 become '?'. Malformed Base64 makes the setter throw, which
		/// GetMemoPostXyzConfig catches.
		/// </summary>
		[Browsable(false)]
		public string EncryptedPassword { get { return Encrypt(Password); } set { Password = Decrypt(value); } }

		public override string GetXmlConfiguration()
		{
			try {
				return XmlFactory.ToXmlString(this);
			} catch (Exception ex) {
				// Failures are traced under the Debug category and reported as an empty string
				// rather than rethrown.
				Trace.WriteLine(ex.ToString(), "Debug");
				return String.Empty;
			}
		}
	}
}
