/*
 * Two plain holders for login settings, each of which writes itself out through ToString as
 * semicolon-separated key=value pairs. SQLConnectionInfo adds a server name and a trusted flag
 * that chooses between integrated security and a user/password pair. IVConnectionInfo carries only
 * the user and password. The copy constructors copy every field, and since the fields are strings
 * and a bool, a copy shares nothing mutable with its source.
 */
namespace Syrinex.Gui.Forms
{
	/// <summary>
	/// Zusammenfassung für SQLConnectionInfo.
	/// </summary>
	public class SQLConnectionInfo
	{
		// Fields
		private bool   _IsTrusted;
		/// <summary>
		/// Because of these defaults, ToString on a new instance gives "Data Source=;User
		/// ID=;Password=".
		/// </summary>
		private string _ServerName = string.Empty;
		private string _LoginName  = string.Empty;
		private string _Password   = string.Empty;


		// Construction
		public SQLConnectionInfo()
		{}

		public SQLConnectionInfo(SQLConnectionInfo ci)
		{
			_ServerName = ci._ServerName;
			_LoginName  = ci._LoginName;
			_Password   = ci._Password;
			_IsTrusted  = ci._IsTrusted;
		}

		public SQLConnectionInfo(string serverName, string loginName, string password, bool isTrusted)
		{
			this._ServerName  = serverName;
			this._LoginName   = loginName;
			this._Password    = password;
			this._IsTrusted   = isTrusted;
		}

		// Properties
		public string ServerName
		{
			get { return _ServerName; }
			set { _ServerName = value; }
		}

		public string LoginName
		{
			get { return _LoginName; }
			set { _LoginName = value; }
		}

		public string Password
		{
			get { return _Password; }
			set { _Password = value; }
		}

		public bool IsTrusted
		{
			get { return _IsTrusted; }
			set { _IsTrusted = value; }
		}


		// Methods
		public override string ToString()
		{
			// Example with server "db1": trusted gives "Data Source=db1;Integrated Security=SSPI"
			// and ignores LoginName and Password; untrusted with "u" and "p" gives "Data
			// Source=db1;User ID=u;Password=p". A null value appends nothing.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append("Data Source=");
			sb.Append(this.ServerName);

			if(this.IsTrusted)
			{
				sb.Append(";Integrated Security=SSPI");
			}
			else
			{
				sb.Append(";User ID=");
				sb.Append(this.LoginName);
				sb.Append(";Password=");
				sb.Append(this.Password);
			}

			return sb.ToString();
		}
	}


	

	public class IVConnectionInfo
	{
		// Fields
		private string _LoginName = string.Empty;
		private string _Password   = string.Empty;

		// Construction
		public IVConnectionInfo()
		{}

		public IVConnectionInfo(IVConnectionInfo ci)
		{
			_LoginName  = ci._LoginName;
			_Password   = ci._Password;
		}

		public IVConnectionInfo(string loginName, string password)
		{
			this._LoginName = loginName;
			this._Password  = password;
		}

		// Properties
		public string LoginName
		{
			get { return _LoginName; }
			set { _LoginName = value; }
		}

		public string Password
		{
			get { return _Password; }
			set { _Password = value; }
		}


		// Methods
		public override string ToString()
		{
			// There is no Data Source part, and the output starts with the separator, e.g. ";User
			// ID=u;Password=p".
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append(";User ID=");
			sb.Append(this.LoginName);
			sb.Append(";Password=");
			sb.Append(this.Password);

			return sb.ToString();
		}
	}
}
