/*
 * Request carrying a user name with a password hash, salt and change date to a named provider; the
 * constructor sets only the name, so the other three values arrive through the setters.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class SetUserPasswordHashAndSaltRequest : BaseUserRequest
	{
		private string _hash = String.Empty;
		private string _salt = String.Empty;

		public SetUserPasswordHashAndSaltRequest()
		{
			
		}

		public SetUserPasswordHashAndSaltRequest(string username, string providerName)
			: base(username, providerName)
		{

		}

		public string PasswordHash
		{
			get
			{
				return _hash;
			}

			set
			{
				_hash = value;
			}
		}

		public string PasswordSalt
		{
			get
			{
				return _salt;
			}

			set
			{
				_salt = value;
			}
		}

		/// <summary>
		/// An auto-property with no initializer, so it reads DateTime.MinValue until set.
		/// </summary>
		public DateTime LastPasswordChangedDate
		{
			get;
			set;
		}
	}
}
