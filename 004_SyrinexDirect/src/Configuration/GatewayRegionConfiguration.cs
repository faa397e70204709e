/*
 * Settings for one gateway region: a description, an item table name and a configuration GUID,
 * plus engine configurations held in the inherited Children list. The constructor forwards the
 * list's add and remove events as EngineAdded and EngineRemoved, with this region as sender.
 * GatewayConfiguration uses the same pattern for regions.
 */
namespace Syrinex.Direct.Configuration
{
    using Syrinex.Direct.Collections;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Xml.Serialization;

    public class GatewayRegionConfiguration : DefaultableGatewayConfigurationBase
    {
        public event EventHandler EngineAdded;
        public event EventHandler EngineRemoved;

        static string _fileName = "GatewayRegionConfiguration.Xml";
        private string _description = string.Empty;
        private string _itemTable = string.Empty;
        /// <summary>
        /// Starts as Guid.Empty and is not carried over by Clone.
        /// </summary>
        private Guid _currentCfgGuid = Guid.Empty;

        public GatewayRegionConfiguration()
        {
            this.Children.ChildAdded += new EventHandler(this.Children_ChildAdded);
            this.Children.ChildRemoved += new EventHandler(this.Children_ChildRemoved);
        }
        
        /// <summary>
        /// Returns the inherited list itself, typed for XML as engine configurations.
        /// </summary>
        [XmlArrayItem(typeof(GatewayEngineConfiguration))]
        public ArrayList Engines
        {
            get
            {
                return this.Children;
            }
        }
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }
        public string ItemTable
        {
            get
            {
                return this._itemTable;
            }
            set
            {
                this._itemTable = value;
            }
        }
        public Guid CurrentCfgGuid
        {
            get
            {
                return this._currentCfgGuid;
            }
            set
            {
                this._currentCfgGuid = value;
            }
        }
        
        [Browsable(false), XmlIgnore]
        public override string DefaultFileName
        {
            get
            {
                return GatewayRegionConfiguration._fileName;
            }
        }

        private void Children_ChildAdded(object sender, EventArgs e)
        {
            // Handlers receive this region as sender, not the list that raised the original event.
            if (this.EngineAdded != null)
            {
                this.EngineAdded(this, e);
            }
        }
        
        private void Children_ChildRemoved(object sender, EventArgs e)
        {
            if (this.EngineRemoved != null)
            {
                this.EngineRemoved(this, e);
            }
        }
        
        public override object Clone()
        {
            // Copies the description and item table only. CurrentCfgGuid returns to Guid.Empty,
            // and the engine list is not taken from the source.
            GatewayRegionConfiguration configuration = new GatewayRegionConfiguration();
            configuration._description = this._description;
            configuration._itemTable = this._itemTable;
            return configuration;
        }
    }
}
