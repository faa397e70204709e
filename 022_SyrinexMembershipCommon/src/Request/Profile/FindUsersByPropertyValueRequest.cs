/*
 * Describes a search for users by one profile property: the property description, a comparison
 * operator, the value to compare, and a user name. Both full constructors fill all four fields.
 * They differ in the base call and in where the provider name sits in the argument list.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Profile {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/profile")]
    public class FindUsersByPropertyValueRequest : BaseRequest {
        /// <summary>
        /// No initializer, so it holds the enum's zero value until set.
        /// </summary>
        private ProfileSearchOperator _searchOp;
        /// <summary>
        /// Starts as a fresh SettingsPropertyData so the getter returns an object after the
        /// parameterless constructor; the constructors and setter may replace it with null.
        /// </summary>
        private SettingsPropertyData _propData = new SettingsPropertyData();
        private string _value = string.Empty;
        private string _userName = string.Empty;

        public FindUsersByPropertyValueRequest() : base() { }
        /// <summary>
        /// Passes true to the base and no provider name.
        /// </summary>
        public FindUsersByPropertyValueRequest(SettingsPropertyData propData,
            ProfileSearchOperator searchOperator, string value, string userName) : base(true) {
                _propData = propData;
                _searchOp = searchOperator;
                _value = value;
                _userName = userName;
        }
        /// <summary>
        /// providerName comes before userName here, the reverse of the usual trailing position;
        /// both are strings, so swapping them compiles and silently mixes the two up.
        /// </summary>
        public FindUsersByPropertyValueRequest(SettingsPropertyData propData,
            ProfileSearchOperator searchOperator, string value,
            string providerName, string userName) : base(providerName) {
                _propData = propData;
                _searchOp = searchOperator;
                _value = value;
                _userName = userName;
        }
        public SettingsPropertyData SettingsPropData {
            get {
                return _propData;
            }
            set {
                _propData = value;
            }
        }
        public ProfileSearchOperator ProfSearchOperator {
            get {
                return _searchOp;
            }
            set {
                _searchOp = value;
            }
        }
        public string Value {
            get {
                return _value;
            }
            set {
                _value = value;
            }
        }
        public string UserName {
            get {
                return _userName;
            }
            set {
                _userName = value;
            }
        }
    }
}
