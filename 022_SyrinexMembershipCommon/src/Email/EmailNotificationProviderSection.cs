using System;
using System.Collections.Specialized;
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
		/// Creates and initializes the provider configured under the name held in DefaultProvider. A
		/// configured type of another kind throws InvalidCastException.
		/// </summary>
		public EmailNotificationProviderBase Provider
		{
			get
			{
				ProviderSettings settings = Providers[DefaultProvider];
				if (settings == null)
				{
					return null;
				}
				object instance = Activator.CreateInstance(Type.GetType(settings.Type, true));
				ProviderBase provider = instance as ProviderBase;
				if (provider != null)
				{
					provider.Initialize(settings.Name, new NameValueCollection(settings.Parameters));
				}
				return (EmailNotificationProviderBase)instance;
			}
		}
	}
}
