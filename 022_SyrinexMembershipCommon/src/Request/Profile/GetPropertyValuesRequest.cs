/*
 * Request carrying a serialized context as bytes and a SettingsPropertyDataCollection to a
 * provider, built with either a provider name or true for BaseRequest's bool constructor.
 */
using System.Xml.Serialization;


namespace Syrinex.Membership.Common.Request.Profile
{
	[XmlType(Namespace = SyrinexMemberShipCommonConstants.XSDMembershipRequestProfileNamespace)]
	public class GetPropertyValuesRequest : BaseRequest
	{

		/// <summary>
		/// XmlSerializer writes a byte array as base64 text, and this field is null until assigned.
		/// </summary>
		private byte[] _serializedContext;
		/// <summary>
		/// Starts as an empty collection, but both constructors replace it with their argument,
		/// null included.
		/// </summary>
		private SettingsPropertyDataCollection _dataCollection = new SettingsPropertyDataCollection();

		public GetPropertyValuesRequest()
		{

		}

		public GetPropertyValuesRequest(byte[] serializedContext, SettingsPropertyDataCollection collection)
			: base(true)
		{
			_serializedContext = serializedContext;
			_dataCollection = collection;
		}

		public GetPropertyValuesRequest(byte[] serializedContext, SettingsPropertyDataCollection collection, string providerName)
			: base(providerName)
		{
			_serializedContext = serializedContext;
			_dataCollection = collection;
		}

		public byte[] SerializedContext
		{
			get
			{
				return _serializedContext;
			}

			set
			{
				_serializedContext = value;
			}
		}

		public SettingsPropertyDataCollection DataCollection
		{
			get
			{
				return _dataCollection;
			}

			set
			{
				_dataCollection = value;
			}
		}

	}
}
