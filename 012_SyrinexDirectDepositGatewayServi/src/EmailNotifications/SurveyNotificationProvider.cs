namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications
{
    #region Namespaces

    using Syrinex.EvvaDex.PerformanceCounters;
    using Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration;
    using Syrinex.Direct.DepositGateway.Services.Utility;

    #endregion Namespaces

    /// <summary>
    /// Survey Notification Provider class.
    /// </summary>
    public class SurveyNotificationProvider : NotificationProviderBase
    {
        #region Private Variables

        /// <summary>
        /// Holds provider specific settings
        /// </summary>
        private SurveyNotificationSettingsData _providerSpecificSettings = null;

        #endregion Private Variables

        #region Constructor(s)

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SurveyNotificationProvider()
            : base()
        {
        }

        /// <summary>
        /// Constructor which instantiates the provider with given configuration 
        /// settings
        /// </summary>
        /// <param name="configuration">Configuration Instance</param>
        public SurveyNotificationProvider(ProviderData configuration) : base(configuration) { }
        #endregion Constructor(s)

        #region Methods

        /// <summary>
        /// Initializes the provider with specified parameters.
        /// </summary>
        /// <param name="providerConfigSection">Contains provider specific parameters and values</param>
        public override void InitializeProvider(object providerConfigSection)
        {
            // The cast throws if the section is of another type; a null section passes and leaves
            // the settings null.
            _providerSpecificSettings = (SurveyNotificationSettingsData)providerConfigSection;
            // Counter collection is turned on or off by the result of InitializeCounters.
            PerformanceCounterController.Instance.
                PerformanceCollectionEnabled = 
                PerformanceCounterController.Instance.InitializeCounters(performanceArray, PerformanceCounterCategoryName);
        }
        #endregion Methods
    }
}
