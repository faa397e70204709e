using System.Xml.Serialization;

namespace Syrinex.Direct
{
	/// <summary>
	/// Plain data holder; every field starts null or false until assigned.
	/// </summary>
	[XmlType(Namespace = DirectNamespace.Direct)]
	public class UserGeolocation
	{
		/// <summary>
		/// User.
		/// </summary>
		private string _user = null;
		/// <summary>
		/// IP Address.
		/// </summary>
		private string _userIP = null;
		/// <summary>
		/// Is Default
		/// </summary>
		private bool _isDefault = false;
		/// <summary>
		/// Geolocation
		/// </summary>
		private string _geoLocation = null;

		/// <summary>
		/// Represents the Merchant User.  This is the user who was used to login.
		/// </summary>
		public string MerchantUser
		{
			// Holds the login user even though the property is named MerchantUser.
			get { return this._user; }
			set { this._user = value; }
		}

		/// <summary>
		/// Represents the User's IP address.
		/// </summary>
		public string UserIP
		{
			get { return this._userIP; }
			set { this._userIP = value; }
		}

		/// <summary>
		/// Default?
		/// </summary>
		public bool IsDefault
		{
			// False unless set.
			get { return this._isDefault; }
			set { this._isDefault = value; }
		}

		/// <summary>
		/// Geolocation
		/// </summary>
		public string Geolocation
		{
			// Free-form text; no format is enforced here.
			get { return this._geoLocation; }
			set { this._geoLocation = value; }
		}
	}
}
