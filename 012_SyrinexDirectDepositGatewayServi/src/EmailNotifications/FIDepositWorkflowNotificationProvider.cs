/*
 * Notification provider for FI deposit workflow messages. Initialization keeps the
 * workflow-specific settings section and sets the singleton performance counter controller's
 * collection flag from the result of InitializeCounters; constructors and processing come from
 * NotificationProviderBase.
 */
using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;

using Syrinex.EvvaDex.PerformanceCounters;


namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    public class FIDepositWorkflowNotificationProvider : NotificationProviderBase
    {
        private FIDepositWorkflowNotificationSettingsData _providerSpecificSettings = null;

        public FIDepositWorkflowNotificationProvider() 
        { 
        }

        public FIDepositWorkflowNotificationProvider(ProviderData configuration)
            : base(configuration)
        {
        }
        
        public override void InitializeProvider(object providerConfigSection)
        {
            // The cast fails with InvalidCastException if the section is any other settings type.
            _providerSpecificSettings = (FIDepositWorkflowNotificationSettingsData)providerConfigSection;
            
            PerformanceCounterController.Instance.PerformanceCollectionEnabled = PerformanceCounterController.Instance.InitializeCounters(performanceArray, PerformanceCounterCategoryName); 
        }
    }
}
