/*
 * Password-expiration notification provider that relies wholly on NotificationProviderBase. Its
 * InitializeProvider ignores the configuration section and sets up no performance counters.
 */
using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;


namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    public class PasswordExpirationNotificationProvider : NotificationProviderBase
    {
        public PasswordExpirationNotificationProvider() 
        { 
        }

        public PasswordExpirationNotificationProvider(ProviderData configuration)
            : base(configuration)
        {
        }
        
        public override void InitializeProvider(object providerConfigSection)
        {
        }
    }
}
