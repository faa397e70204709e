/*
 * A named client configuration that groups a category id, flags, an embedded
 * UpdateServiceConfiguration and a last-modified time for XML exchange.
 */
using System;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
    [XmlType( Namespace = "http://schemas.vendor.example/updates/common" )]
	public sealed class DeploymentClientConfiguration
	{
		#region Properties

		public Guid ClientConfigurationId
		{
			get {return _clientConfigurationId;}
			set {_clientConfigurationId = value;}
		}

		public string Name
		{
			get {return _name;}
			set {_name = value;}
		}

		public string Description
		{
			get {return _description;}
			set {_description = value;}
		}

		public int CategoryId
		{
			get {return _categoryId;}
			set {_categoryId = value;}
		}

		public int Flags
		{
			get {return _flags;}
			set {_flags = value;}
		}

        public UpdateServiceConfiguration UpdateServiceConfiguration
		{
			get {return _updateServiceConfiguration;}
            set { _updateServiceConfiguration = value; }
        }

        public DateTime LastModified
        {
            get { return _lastModified; }
            set { _lastModified = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Shallow copy: the clone and the original share one UpdateServiceConfiguration object, so
        /// changing its settings through either one changes both.
        /// </summary>
        public object Clone( )
		{
			return MemberwiseClone( ) as DeploymentClientConfiguration;
		}

		public override string ToString()
		{
			// A null Name passes this check and is returned as null; only an empty Name falls back
			// to the type name from base.ToString.
			if( this.Name != string.Empty )
			{
				return this.Name;
			}

			return base.ToString( );
		}

		#endregion

		private Guid _clientConfigurationId;
		private string _name;
		private string _description;
		private int _categoryId;
		private int _flags;
        /// <summary>
        /// Created eagerly so that a new configuration carries the service defaults rather than
        /// null.
        /// </summary>
        private UpdateServiceConfiguration _updateServiceConfiguration = new UpdateServiceConfiguration();
        DateTime _lastModified;
    }
}
