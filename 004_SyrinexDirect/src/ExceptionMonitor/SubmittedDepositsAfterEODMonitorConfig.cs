namespace Syrinex.Direct.ExceptionMonitor
{
    using System.Configuration;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Defines the config settings for the submitted deposits after end of day monitor.
    /// </summary>
    public sealed class SubmittedDepositsAfterEODMonitorConfig : MonitorConfigBase
    {
        #region Public Data Members

        /// <summary>
        /// Serves as the default DataCacheRefreshRate for <see cref="DataCacheRefreshRate"/>.
        /// </summary>
        public const int DefaultDataCacheRate = 5;
        
        /// <summary>
        /// Serves as the default Expanded for <see cref="Expanded"/>.
        /// </summary>
        public const bool DefaultExpanded = true;

        /// <summary>
        /// Serves as the default Visible for <see cref="Visible"/>.
        /// </summary>
        public const bool DefaultVisible = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SubmittedDepositsAfterEODMonitorConfig"/> class with configuration default values.
        /// </summary>
        public SubmittedDepositsAfterEODMonitorConfig()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SubmittedDepositsAfterEODMonitorConfig"/> class based
        /// on the provided parameters.
        /// </summary>
        /// <param name="visible">A value signifying whether the <see cref="MonitorControlBase"/> that uses this <see cref="SubmittedDepositsAfterEODMonitorConfig"/> will be visible.</param>
        /// <param name="expanded">A value signifying whether the <see cref="MonitorControlBase"/> that uses this <see cref="SubmittedDepositsAfterEODMonitorConfig"/> will be expanded.</param>
        /// <param name="dataCacheRefreshRate">The rate at which the local data cache will be updated.</param>
        public SubmittedDepositsAfterEODMonitorConfig(
            bool visible, 
            bool expanded,
            int dataCacheRefreshRate)
        {
            // The setters write through to the configuration element, so each value is stored the
            // same way a loaded config attribute would be.
            Visible = visible;
            Expanded = expanded;
            DataCacheRefreshRate = dataCacheRefreshRate;
        }

        #endregion

        #region Property DataCacheRefreshRate

        /// <summary>
        /// Gets the refresh rate of the cached data.
        /// </summary>
        /// <value>
        /// The amount of time during which cached data is considered fresh before the next refresh.
        /// </value>
        [ConfigurationPropertyAttribute(dataCacheRefreshRateProperty, DefaultValue = DefaultDataCacheRate, IsRequired = true)]
        public int DataCacheRefreshRate
        {
            get 
            {
                // The stored value is read back as configured, which may lie outside the accepted
                // range.
                var rate = (int)this[dataCacheRefreshRateProperty];

                // Accepted range is 1 to 50000 inclusive; anything outside, such as 0 or 60000,
                // makes the getter return the default of 5 rather than the stored value.
                var minRate = 1;
                var maxRate = 50000;

                // Ensure the returned value is in the valid range.
                if (rate >= minRate && rate <= maxRate)
                {
                    return rate;
                }

                return DefaultDataCacheRate;
            }
            // The setter does not apply the range check, so an out-of-range value is kept and only
            // replaced by the default when read.
            set { this[dataCacheRefreshRateProperty] = value; }
        }

        #endregion

        #region Property Expanded

        /// <summary>
        /// Gets if the control should be expanded.
        /// </summary>
        [ConfigurationPropertyAttribute(expandedProperty, IsRequired = true, DefaultValue = DefaultExpanded)]
        public bool Expanded
        {
            get { return (bool)this[expandedProperty]; }
            set { this[expandedProperty] = value; }
        }

        #endregion

        #region Property Visible

        /// <summary>
        /// Gets if the monitor control should be visible.
        /// </summary>
        [ConfigurationPropertyAttribute(visibleProperty, IsRequired = true, DefaultValue = DefaultVisible)]
        public bool Visible
        {
            get { return (bool)this[visibleProperty]; }
            set { this[visibleProperty] = value; }
        }

        #endregion

        #region Private Data Members

        /// <summary>
        /// These strings are the attribute names in the configuration file, so renaming one stops
        /// existing files from binding to the property.
        /// </summary>
        private const string expandedProperty = "expanded";
        private const string visibleProperty = "visible";
        private const string dataCacheRefreshRateProperty = "dataCacheRefreshRate";

        #endregion
    }
}
