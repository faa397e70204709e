/*
 * Profile search comparison operators; Invalid is first, so zero and unset fields mean Invalid.
 */
using System.Xml.Serialization;

namespace Syrinex.Membership.Common
{
	[XmlType(Namespace = "http://schemas.solnero.com/security/profile")]
	public enum ProfileSearchOperator
	{
		Invalid,
		Equals,					// exact match
		NotEqual,				// not equals
		Like,
		LessThan,				// <
		GreaterThan,			// >
		FullText,
	}
}
