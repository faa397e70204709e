/*
 * Request naming a user to delete and whether related data goes too, sent to a named provider.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class DeleteUserRequest : BaseUserRequest
	{

		/// <summary>
		/// Starts true, so the empty constructor, and deserialization without this element, keep it
		/// true.
		/// </summary>
		private bool _deleteAllRelatedData = true;

		public DeleteUserRequest()
		{

		}

		public DeleteUserRequest(string username, bool deleteAllRelatedData, string providerName)
			: base(username, providerName)
		{
			_deleteAllRelatedData = deleteAllRelatedData;
		}

		public bool DeleteAllRelatedData
		{
			get
			{
				return _deleteAllRelatedData;
			}

			set
			{
				_deleteAllRelatedData = value;
			}
		}

	}
}
