/*
 * Request carrying a user name with old and new passwords to a named provider; its members mirror
 * ChangePasswordAdminRequest one for one.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class ChangePasswordRequest : BaseUserRequest
	{

		private string _oldPasswrd = String.Empty;
		private string _newPasswrd = String.Empty;
		

		public ChangePasswordRequest()
		{

		}

		/// <summary>
		/// Argument order is old password, then new; swapping them at a call site still compiles
		/// but inverts the change.
		/// </summary>
		public ChangePasswordRequest(string username, string oldpasswrd, string newpasswrd, string providerName)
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
