/*
 * Request carrying a user name and an online flag to a named provider; the name starts empty and
 * the flag false until set.
 */
using System;
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class GetUserByNameRequest : BaseRequest
	{

		private bool _isOnline;
		private string _name = String.Empty;

		public GetUserByNameRequest()
		{

		}

		/// <summary>
		/// Stores both arguments as given, a null name included.
		/// </summary>
		public GetUserByNameRequest(string name, bool isOnline, string providerName)
			: base(providerName)
		{
			_name = name;
			_isOnline = isOnline;

		}

		public string Name
		{
			get
			{
				return _name;
			}

			set
			{
				_name = value;
			}
		}

		public bool IsOnline
		{
			get
			{
				return _isOnline;
			}

			set
			{
				_isOnline = value;
			}
		}
	}

}
