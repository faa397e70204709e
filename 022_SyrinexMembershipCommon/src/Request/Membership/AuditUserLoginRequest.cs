/*
 * Request message carrying one login audit record to a named provider; XmlSerializer needs the
 * empty constructor, and the other passes the provider name to BaseRequest.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Membership
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestMemberShipNamespace)]
	public class AuditUserLoginRequest : BaseRequest
	{

		private SyrinexUserAudit _audit;

		public AuditUserLoginRequest()
		{

		}

		public AuditUserLoginRequest(SyrinexUserAudit audit, string providerName)
			: base(providerName)
		{
			_audit = audit;
		}

		public SyrinexUserAudit UserAudit
		{
			get
			{
				return _audit;
			}

			set
			{
				_audit = value;
			}
		}
	}
}
