namespace Syrinex.Install
{
    /// <summary>
    /// Represents WMI data concerning performance counters being setup.
    /// </summary>
    public class PerformanceCounterData
    {
        private Category _category;

        /// <summary>
        /// May be null when the XML has no Category element.
        /// </summary>
        public Category Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
            }
        }
    }
}
