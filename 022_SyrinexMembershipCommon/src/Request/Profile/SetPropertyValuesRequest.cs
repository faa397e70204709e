/*
 * Carries a serialized context as raw bytes and a collection of property values to write, as an
 * XML-serializable request. The constructors store both references directly, with or without a
 * provider name.
 */
using System.Xml.Serialization;
namespace Syrinex.Membership.Common.Request.Profile {
    [XmlType(Namespace = "http://schemas.vendor.example/security/membership/request/profile")]
    public class SetPropertyValuesRequest : BaseRequest {
        /// <summary>
        /// XmlSerializer writes a byte array as base64 text; this class never reads or changes the
        /// bytes.
        /// </summary>
        private byte[] _serializedContext;
        /// <summary>
        /// Starts as an empty collection so the getter returns an object by default; a constructor
        /// or the setter may replace it with null.
        /// </summary>
        private SettingsPropertyValueDataCollection _valueCollection = new SettingsPropertyValueDataCollection();
        public SetPropertyValuesRequest() : base() { }
        public SetPropertyValuesRequest(byte[] serializedContext,
            SettingsPropertyValueDataCollection collection) : base(true) {
                // Keeps the caller's array and collection references, so changes made after
                // construction appear in the request.
                _serializedContext = serializedContext;
                _valueCollection = collection;
        }
        public SetPropertyValuesRequest(byte[] serializedContext,
            SettingsPropertyValueDataCollection collection, string providerName)
            : base(providerName) {
                _serializedContext = serializedContext;
                _valueCollection = collection;
        }
        public byte[] SerializedContext {
            get {
                return _serializedContext;
            }
            set {
                _serializedContext = value;
            }
        }
        public SettingsPropertyValueDataCollection ValueCollection {
            get {
                return _valueCollection;
            }
            set {
                _valueCollection = value;
            }
        }
    }
}
