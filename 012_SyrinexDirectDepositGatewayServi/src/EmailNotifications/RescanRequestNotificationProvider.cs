/*
 * Adds no behaviour to NotificationProviderBase: notifications of its configured message type go
 * through the inherited fetch, deliver and update steps, and InitializeProvider ignores any config
 * section.
 */
using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;

namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    public class RescanRequestNotificationProvider : NotificationProviderBase
    {
        #region Constructors
        public RescanRequestNotificationProvider()
            : base()
        {
        }

        public RescanRequestNotificationProvider(ProviderData configuration)
            : base(configuration)
        {
        }
        #endregion

         


        public override void InitializeProvider(object providerConfigSection)
        {
           
        }
    }
}
