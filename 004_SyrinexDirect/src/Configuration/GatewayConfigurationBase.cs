/*
 * Keeps one node of the configuration tree: five configuration sections and a client zip, each of
 * which raises its own changed event when set, plus a Parent link and a Children list. The
 * ChildCollection is built once per node, with that node as its owner. It sets a child's Parent
 * when the child is added and clears it when the child is removed, so Parent links follow the list
 * rather than being set by hand. Subclasses react to a new Parent through OnParentChanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Syrinex.Direct.Configuration
{
    /// <summary>
    /// A node of the gateway configuration tree (gateway, region, engine, client): it holds the
    /// configuration sections handed to the clients below it, its Parent and its Children. Adding
    /// a child makes this node its Parent.
    /// </summary>
    [Serializable]
    public abstract class GatewayConfigurationBase : ConfigurationBase
    {
        private GatewayConfigurationBase _parent;
        /// <summary>
        /// Readonly and made in the constructor, so Children is never null and always belongs to
        /// this node.
        /// </summary>
        private readonly ChildCollection _children;
        private CaptureServerConfiguration _aggregationWebServiceConfiguration;
        private CaptureServerConfiguration _captureEngineUploadServiceConfiguration;
        private CaptureRunControlConfiguration _clientCaptureRunControlConfiguration;
        private ClientConfiguration _clientConfiguration;
        private GuiConfiguration _clientGuiConfiguration;
        private byte[] _clientZip;

        public event EventHandler AggregationWebServiceConfigurationChanged;
        public event EventHandler CaptureEngineUploadServiceConfigurationChanged;
        public event EventHandler ClientCaptureRunControlConfigurationChanged;
        public event EventHandler ClientConfigurationChanged;
        public event EventHandler ClientGuiConfigurationChanged;
        public event EventHandler ClientZipChanged;

        protected GatewayConfigurationBase()
        {
            _children = new ChildCollection(this);
        }

        /// <summary>
        /// Parent and Children are both kept out of XML serialisation, so a node is written without
        /// its tree links; after deserialisation Parent is null and Children is empty until
        /// children are added.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public GatewayConfigurationBase Parent
        {
            get { return _parent; }
            set
            {
                // Reassigning the same node does nothing, so OnParentChanged runs only on a real
                // change, for example not when the same child is added twice to one list.
                if (ReferenceEquals(_parent, value))
                    return;
                _parent = value;
                OnParentChanged();
            }
        }

        [Browsable(false), XmlIgnore]
        public ChildCollection Children
        {
            get { return _children; }
        }

        public CaptureServerConfiguration AggregationWebServiceConfiguration
        {
            get { return _aggregationWebServiceConfiguration; }
            // Each section setter raises its event on every assignment, even of the same value or
            // of null, with this node as sender.
            set { _aggregationWebServiceConfiguration = value; Raise(AggregationWebServiceConfigurationChanged); }
        }

        public CaptureServerConfiguration CaptureEngineUploadServiceConfiguration
        {
            get { return _captureEngineUploadServiceConfiguration; }
            set { _captureEngineUploadServiceConfiguration = value; Raise(CaptureEngineUploadServiceConfigurationChanged); }
        }

        public CaptureRunControlConfiguration ClientCaptureRunControlConfiguration
        {
            get { return _clientCaptureRunControlConfiguration; }
            set { _clientCaptureRunControlConfiguration = value; Raise(ClientCaptureRunControlConfigurationChanged); }
        }

        public ClientConfiguration ClientConfiguration
        {
            get { return _clientConfiguration; }
            set { _clientConfiguration = value; Raise(ClientConfigurationChanged); }
        }

        public GuiConfiguration ClientGuiConfiguration
        {
            get { return _clientGuiConfiguration; }
            set { _clientGuiConfiguration = value; Raise(ClientGuiConfigurationChanged); }
        }

        public byte[] ClientZip
        {
            get { return _clientZip; }
            set { _clientZip = value; Raise(ClientZipChanged); }
        }

        /// <summary>
        /// Unlike the other sections, this one raises no changed event.
        /// </summary>
        public DirectConfiguration DirectConfiguration { get; set; }

        /// <summary>
        /// Called after Parent is set.
        /// </summary>
        protected virtual void OnParentChanged()
        {
        }

        private void Raise(EventHandler handler)
        {
            // The handler is null when nobody has subscribed.
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The children of a node; raises ChildAdded and ChildRemoved with the child as sender.
        /// </summary>
        [Serializable]
        public class ChildCollection : ArrayList
        {
            /// <summary>
            /// The node whose children these are; it becomes the Parent of each added
            /// GatewayConfigurationBase.
            /// </summary>
            private readonly GatewayConfigurationBase _owner;

            public event EventHandler ChildAdded;
            public event EventHandler ChildRemoved;

            internal ChildCollection(GatewayConfigurationBase owner)
            {
                _owner = owner;
            }

            public override int Add(object value)
            {
                // The child is stored before Added runs, so ChildAdded handlers already find it in
                // the list; objects that are not nodes are kept but get no Parent.
                int index = base.Add(value);
                Added(value);
                return index;
            }

            public override void Insert(int index, object value)
            {
                base.Insert(index, value);
                Added(value);
            }

            public override void Remove(object value)
            {
                // Goes through RemoveAt so the Parent and ChildRemoved bookkeeping runs; only the
                // first match is removed, and an absent value is ignored.
                int index = IndexOf(value);
                if (index >= 0)
                    RemoveAt(index);
            }

            public override void RemoveAt(int index)
            {
                // Read before removal, because afterwards the index no longer points at this
                // child.
                object child = this[index];
                base.RemoveAt(index);
                GatewayConfigurationBase node = child as GatewayConfigurationBase;
                // A child that has since been added to another node already has that node as its
                // Parent; leaving it alone means removing it from the old list keeps the new link.
                if (node != null && ReferenceEquals(node.Parent, _owner))
                    node.Parent = null;
                // Fired for any removed object, not only nodes, and only after the object has left
                // the list.
                ChildRemoved?.Invoke(child, EventArgs.Empty);
            }

            private void Added(object child)
            {
                GatewayConfigurationBase node = child as GatewayConfigurationBase;
                if (node != null)
                    node.Parent = _owner;
                ChildAdded?.Invoke(child, EventArgs.Empty);
            }
        }
    }
}
