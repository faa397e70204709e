/*
 * Notification provider with no settings of its own: both constructors defer to
 * NotificationProviderBase, and InitializeProvider ignores its section and sets up no performance
 * counters.
 */
using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;

namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    public class GenericNotificationProvider : NotificationProviderBase
    {
        public GenericNotificationProvider() 
        { 
        }

        public GenericNotificationProvider(ProviderData configuration)
            : base(configuration)
        {
        }
        
        public override void InitializeProvider(object providerConfigSection)
        {
        }
    }
}
