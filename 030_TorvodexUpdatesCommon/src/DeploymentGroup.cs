/*
 * A named group of client ids tied to a category and a client configuration Guid, with a
 * deployment status, a shallow Clone and a name-based ToString.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
	[XmlType( Namespace = "http://schemas.vendor.example/updates/common" )]
	public sealed class DeploymentGroup : ICloneable
	{
        #region Properties

        public DeploymentStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

		public Guid Id
		{
			get {return _id;}
			set {_id = value;}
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

		public List<int> ClientIds
		{
			get {return _clientIds;}
			set {_clientIds = value;}
		}

		public int CategoryId
		{
			get {return _categoryId;}
			set {_categoryId = value;}
		}	

		public Guid ClientConfigurationId
		{
			get {return _clientConfigurationId;}
			set {_clientConfigurationId = value;}
		}

        #endregion

        #region Methods

        /// <summary>
        /// The clone keeps the same ClientIds list instance, so adding or removing ids on either
        /// object affects both.
        /// </summary>
        public object Clone( )
		{
			return MemberwiseClone( ) as DeploymentGroup;
		}

		public override string ToString()
		{
			// Falls back to the type name only when Name is empty; a Name that was never set is
			// null and is returned as null.
			if( this.Name != string.Empty )
			{
				return this.Name;
			}

			return base.ToString( );
		}

        #endregion

        #region Data Members

        private Guid _id;
		private string _name;
		private string _description;
        private Guid _clientConfigurationId;
        /// <summary>
        /// The category starts at -1, while the Guid ids start as Guid.Empty.
        /// </summary>
        private int _categoryId = -1;
		private List<int> _clientIds = new List<int>();
        private DeploymentStatus _status;
        #endregion
    }
}
