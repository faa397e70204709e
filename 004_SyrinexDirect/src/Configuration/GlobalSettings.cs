/*
 * Holds application-wide login and submission switches, and the constructor sets their defaults: a
 * password is required offline, the offline limit is 24 hours, and both authentication on submit
 * and company ID are off.
 */
namespace Syrinex.Direct.Configuration {
    public class GlobalSettings {
        public bool RequirePasswordForOffline { get; set; }
        /// <summary>
        /// Value represented in Hours
        /// </summary>
        public double OfflineLoginLimit { get; set; }
        public bool ForceAuthenticationOnSubmit { get; set; }
        public bool EnableCompanyId { get; set; }
        public GlobalSettings() {
            RequirePasswordForOffline = true;
            OfflineLoginLimit = 24;
            ForceAuthenticationOnSubmit = false;
            EnableCompanyId = false;
        }
    }
}
