namespace Syrinex.Direct.DepositGateway.Configuration
{
	using System;
	using System.ComponentModel;
	using System.Text;
	using System.Xml.Serialization;
	using Syrinex.Direct.Utility;

	[Serializable]
	[XmlType(Namespace = @"http://schemas.solnero.com/direct/depositgateway/Config")]
	public class MemoPostConfigBase : ConfigurationObjectBase
	{
		/// <summary>
		/// Each derived provider config overwrites ProviderType in its own constructor.
		/// </summary>
		public MemoPostConfigBase() : base() { ProviderType = MemoPostProviderType.None; }
		public MemoPostConfigBase(ObjectState state) : base(state) { ProviderType = MemoPostProviderType.None; }

		/// <summary>
		/// Gets/Sets the value indicating the Provider Type
		/// </summary>
		[TypeConverter(typeof(int))]
		[DisplayName("Provider Type")]
		[Category("General Information"), Description("Specify brief description about this configuration."), ReadOnly(true)]
		public MemoPostProviderType ProviderType { get; set; }

		/// <summary>
		/// Gets/Sets the name of the provider
		/// </summary>
		[DisplayName("Provide Name")]
		[Category("General Information"), Description("Specify the name for this configuration."), ReadOnly(true)]
		public string ProviderName { get; set; }

		/// <summary>
		/// Gets/Sets the memo post description
		/// </summary>
		[DisplayName("Description")]
		[Category("General Information"), Description("Specify brief description about this configuration.")]
		public string Description { get; set; }

		/// <summary>
		/// Gets/Sets the memo post provider id
		/// </summary>
		[Browsable(false)]
		public Guid ProviderId { get; set; }

		/// <summary>
		/// Gets/Sets the memo post institution id
		/// </summary>
		[Browsable(false)]
		public Guid InstitutionId { get; set; }

		/// <summary>
		/// Gets/Sets the memo post provider Xml configuration data
		/// </summary>
		[Browsable(false)]
		public string XmlConfigData { get; set; }

		/// <summary>
		/// Gets/Sets the value indicating the Active state
		/// </summary>
		[Browsable(false)]
		public bool Active { get; set; }

		/// <summary>
		/// Decodes the supplied Base64 value
		/// </summary>
		/// <returns>Returns the decoded text</returns>
		protected string Decrypt(string strValue)
		{
			// A null value decodes as an empty string. Text that is not valid Base64 throws
			// FormatException.
			strValue = strValue == null ? string.Empty : strValue;
			// The bytes are read as ASCII, so any byte above 127 comes back as '?'.
			byte[] dList = Convert.FromBase64String(strValue);
			return System.Text.Encoding.ASCII.GetString(dList);
		}

		/// <summary>
		/// This is Base64 over ASCII bytes, a reversible encoding, not encryption. Non-ASCII
		/// characters become '?' first, so they do not survive a round trip through Decrypt.
		/// </summary>
		protected string Encrypt(string strValue)
		{
			strValue = strValue == null ? string.Empty : strValue;
			return Convert.ToBase64String(Encoding.ASCII.GetBytes(strValue));
		}

		/// <summary>
		/// The base returns the stored XML unchanged, while provider subclasses serialize
		/// themselves instead.
		/// </summary>
		public virtual string GetXmlConfiguration()
		{
			return XmlConfigData;
		}

		public override string ToString()
		{
			return ProviderName;
		}
	}
}
