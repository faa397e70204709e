/*
 * Request carrying a user name with old and new passwords to a named provider through
 * BaseUserRequest.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class ChangePasswordAdminRequest : BaseUserRequest
	{

		/// <summary>
		/// Both start empty rather than null, and the four-argument constructor overwrites them
		/// with its arguments as given, nulls included.
		/// </summary>
		private string _oldPasswrd = String.Empty;
		private string _newPasswrd = String.Empty;

		public ChangePasswordAdminRequest()
		{

		}

		public ChangePasswordAdminRequest(string username, string oldpasswrd, string newpasswrd, string providerName)
			: base(username, providerName)
		{
			_newPasswrd = newpasswrd;
			_oldPasswrd = oldpasswrd;
		}

		public string OldPasswrd
		{
			get
			{
				return _oldPasswrd;
			}

			set
			{
				_oldPasswrd = value;
			}
		}

		public string NewPasswrd
		{
			get
			{
				return _newPasswrd;
			}

			set
			{
				_newPasswrd = value;
			}
		}

	}
}
