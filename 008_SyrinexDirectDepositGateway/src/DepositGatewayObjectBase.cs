using System;
using System.Xml;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway
{
    /// <summary>
    /// The enumeration that indicates the edit state of an object.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.gateway-maker.example/direct/depositgateway")]
    public enum ObjectState
    {
        /// <summary>
        /// No state is indicated.
        /// </summary>
        None,
        /// <summary>
        /// The object is new.
        /// </summary>
        New,
        /// <summary>
        /// The object has been modified.
        /// </summary>
        Modified,
        /// <summary>
        /// The object has been removed.
        /// </summary>
        Removed,
        /// <summary>
        /// Other names the configuration and data layers use for the states above.
        /// </summary>
        NotSet = None, Existing = None, EXISTING = None, Original = None, Retrieved = None, Saved = None, Read = None,
        Clean = None, Unchanged = None, UnchangedObject = None, GettingData = None, Archived = None, Edit = None,
        Add = New, Added = New, Adding = New, NewObject = New, ToBeAdded = New, NewDefault = New,
        Modify = Modified, ModifiedObject = Modified, ToBeModified = Modified, Update = Modified, Updated = Modified,
        Updating = Modified, Dirty = Modified,
        Delete = Removed, Deleted = Removed, Remove = Removed, RemovedObject = Removed, ToBeRemoved = Removed,
        /// <summary>
        /// Inheritable options with no values of their own at their level.
        /// </summary>
        Default,
        /// <summary>
        /// Inheritable options with values of their own at their level.
        /// </summary>
        Inherited
    }

    /// <summary>
    /// An interface for objects in the gateway.
    /// </summary>
    public interface IDepositGatewayObject
    {
        /// <summary>
        /// The name used to locate the object in a parent object.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// The parent for this object.
        /// </summary>
        IDepositGatewayObject Parent { get; set; }
    }

    /// <summary>
    /// A base class for individual gateway objects.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.gateway-maker.example/direct/depositgateway")]
    public abstract class DepositGatewayObjectBase : IDepositGatewayObject
    {
        private ObjectState _objectState;
        private DateTime? _lastModifiedDate;
        /// <summary>
        /// Starts empty rather than null, but the setter accepts null.
        /// </summary>
        private string _modifiedData = string.Empty;
        /// <summary>
        /// The name used to locate the object in a parent object.
        /// </summary>
        protected string _name;
        /// <summary>
        /// Binary serialization skips this field and field initializers do not run on
        /// deserialization, so after a binary round trip it is null rather than an empty array. The
        /// same holds for the elements field below.
        /// </summary>
        [NonSerialized()]
        private XmlAttribute[] _extendedAttributes = new XmlAttribute[] { };
        [NonSerialized()]
        private XmlElement[] _extendedElements = new XmlElement[] { };
        /// <summary>
        /// This field is not excluded from binary serialization, so serializing a child also
        /// serializes its parent graph.
        /// </summary>
        private IDepositGatewayObject _parent;

        /// <summary>
        /// Constructs a new <see cref="DepositGatewayObjectBase"/> object.
        /// </summary>
        public DepositGatewayObjectBase()
        {
            // A freshly built object counts as New, so Updated leaves it New until the state is
            // reset to None.
            _objectState = ObjectState.New;
        }

        /// <summary>
        /// Constructs a new <see cref="DepositGatewayObjectBase"/> object that uses the specified state.
        /// </summary>
        /// <param name="state">The edit state of the object.</param>
        public DepositGatewayObjectBase(ObjectState state)
        {
            _objectState = state;
        }

        /// <summary>
        /// Sets the object state to marked for removal.
        /// </summary>
        public void SetRemoved()
        {
            // This overwrites any state, including New, so a new object that is removed reports
            // Removed.
            _objectState = ObjectState.Removed;
        }

        /// <summary>
        /// Marks the object as modified when no state is indicated.
        /// </summary>
        protected void Updated()
        {
            // Only None moves to Modified. A New object stays New and a Removed object stays
            // Removed, so an edit never hides a pending insert or removal.
            if (_objectState == ObjectState.None)
                _objectState = ObjectState.Modified;
        }

        /// <summary>
        /// The type of updates that have been performed on this object.
        /// </summary>
        public ObjectState ObjectState
        {
            get { return _objectState; }
            // The setter applies none of the rules in Updated or SetRemoved. Setting None is how
            // an object becomes eligible for Modified again.
            set { _objectState = value; }
        }

        /// <summary>
        /// The date that indicates when the object has been last modified.
        /// </summary>
        public DateTime? LastModifiedDate
        {
            get { return _lastModifiedDate; }
            set { _lastModifiedDate = value; }
        }

        /// <summary>
        /// Extended data for the object based on the implementation.
        /// </summary>
        public string ModifiedData
        {
            get { return _modifiedData; }
            set { _modifiedData = value; }
        }

        /// <summary>
        /// Extended set of attributes that represent additional data included in the serialized data.
        /// </summary>
        [XmlAnyAttribute()]
        public XmlAttribute[] ExtendedAttributes
        {
            get { return _extendedAttributes; }
            set { _extendedAttributes = value; }
        }

        /// <summary>
        /// Extended set of elements that represent additional data included in the serialized data.
        /// </summary>
        [XmlAnyElement()]
        public XmlElement[] ExtendedElements
        {
            get { return _extendedElements; }
            set { _extendedElements = value; }
        }

        /// <summary>
        /// The object name by which it is known.
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The parent object for this value.
        /// </summary>
        [XmlIgnore()]
        public IDepositGatewayObject Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
    }
}
