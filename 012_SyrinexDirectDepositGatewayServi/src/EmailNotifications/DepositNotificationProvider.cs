/*
 * Deposit notification provider whose only behaviour of its own is initialization. It keeps the
 * deposit-specific settings section and sets the singleton performance counter controller's
 * collection flag from the result of its counter setup; constructors and all processing come from
 * NotificationProviderBase.
 */
using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;

using Syrinex.EvvaDex.PerformanceCounters;


namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    public class DepositNotificationProvider : NotificationProviderBase
    {
        private DepositNotificationSettingsData _providerSpecificSettings = null;

        public DepositNotificationProvider() 
        { 
        }

        public DepositNotificationProvider(ProviderData configuration)
            : base(configuration)
        {
        }
        
        public override void InitializeProvider(object providerConfigSection)
        {
            // A configuration section of any other type throws InvalidCastException here.
            _providerSpecificSettings = (DepositNotificationSettingsData)providerConfigSection;

            PerformanceCounterController.Instance.PerformanceCollectionEnabled = PerformanceCounterController.Instance.InitializeCounters(performanceArray, PerformanceCounterCategoryName); 
        }
    }
}
