/*
 * Top-level gateway settings: an origin string plus a list of region configurations kept in the
 * inherited Children list. The constructor wires the list's add and remove events to RegionAdded
 * and RegionRemoved. Those events are raised again with this configuration as sender and the
 * original event arguments.
 */
namespace Syrinex.Direct.Configuration
{
    using Syrinex.Direct.Collections;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Xml.Serialization;

    public class GatewayConfiguration : GatewayConfigurationBase
    {
        public event EventHandler RegionAdded;
        public event EventHandler RegionRemoved;

        static string _fileName = "GatewayConfiguration.Xml";
        private string _origin = string.Empty;

        public GatewayConfiguration()
        {
            this.Children.ChildAdded += new EventHandler(this.Children_ChildAdded);
            this.Children.ChildRemoved += new EventHandler(this.Children_ChildRemoved);
        }
        
        /// <summary>
        /// Returns the inherited list itself, not a copy; XmlArrayItem tells the serializer that
        /// its elements are region configurations.
        /// </summary>
        [XmlArrayItem(typeof(GatewayRegionConfiguration))]
        public ArrayList Regions
        {
            get
            {
                return this.Children;
            }
        }
        
        [Browsable(false), XmlIgnore]
        public override string DefaultFileName
        {
            get
            {
                return GatewayConfiguration._fileName;
            }
        }
        public string Origin
        {
            get
            {
                return this._origin;
            }
            set
            {
                this._origin = value;
            }
        }

        private void Children_ChildAdded(object sender, EventArgs e)
        {
            // The null check skips raising the event when no handler is attached.
            if (this.RegionAdded != null)
            {
                this.RegionAdded(this, e);
            }
        }
        
        private void Children_ChildRemoved(object sender, EventArgs e)
        {
            if (this.RegionRemoved != null)
            {
                this.RegionRemoved(this, e);
            }
        }
        
        public override object Clone()
        {
            // Only the origin is copied. The clone's Regions list and its event handlers come from
            // its own constructor, not from the source.
            GatewayConfiguration configuration = new GatewayConfiguration();
            configuration._origin = this._origin;
            return configuration;
        }
    }
}
