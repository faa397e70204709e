using System.Configuration;
using System.Configuration.Provider;

namespace Syrinex.Membership.Common.Email
{
	/// <summary>
	/// Configuration section for Email Notification Provider configuration.
	/// </summary>
	public class EmailNotificationProviderSection : ConfigurationSection
	{
		/// <summary>
		/// The element name used to look up this section in configuration.
		/// </summary>
		public const string SectionName = "emailNotificationProvider";

		#region configuration properties

		/// <summary>
		/// Gets collection of configured providers.
		/// </summary>
		/// <value>ProviderSettingsCollection containing all configured providers.</value>
		[ConfigurationProperty("providers")]
		public ProviderSettingsCollection Providers
		{
			get
			{
				return (ProviderSettingsCollection)base["providers"];
			}
		}

		/// <summary>
		/// Gets/sets current provider.
		/// </summary>
		/// <value>string value.</value>
		[StringValidator(MinLength = 1)]
		[ConfigurationProperty("defaultProvider", DefaultValue = "emailNotificationProvider")]
		public string DefaultProvider
		{
			get
			{
				return (string)base["defaultProvider"];
			}
			set
			{
				base["defaultProvider"] = value;
			}
		}
		#endregion

		/// <summary>
		/// Looks up the value stored under the name held in DefaultProvider and casts it. An entry
		/// of another type throws InvalidCastException.
		/// </summary>
		public EmailNotificationProviderBase Provider
		{
			get
			{
				return (EmailNotificationProviderBase)base[DefaultProvider];
			}
		}
	}
}
