/*
 * Describes one client machine for XML exchange: its id, name, description, parent link, location,
 * user and deployment status.
 */
using System;
using System.Xml.Serialization;

namespace Torvodex.Updates.Common
{
	[XmlType( Namespace = "http://schemas.vendor.example/updates/common" )]
	public sealed class DeploymentClient
	{
		#region Properties

		public DeploymentStatus Status
		{
			get {return _status;}
			set {_status = value;}
		}

		public int Id
		{
			get {return _id;}
			set {_id = value;}
		}

		public string MachineName
		{
			get {return _machineName;}
			set {_machineName = value;}
		}

		/// <summary>
		/// Stored separately from ParentId, and nothing here keeps the two consistent.
		/// </summary>
		public bool IsParent
		{
			get {return _isParent;}
			set {_isParent = value;}
		}

		public string Description
		{
			get {return _description;}
			set {_description = value;}
		}

		public int ParentId
		{
			get {return _parentId;}
			set {_parentId = value;}
		}

		public string Location
		{
			get {return _location;}
			set {_location = value;}
		}

		public string LocationDisplay
		{
			get {return _locationDisplay;}
			set {_locationDisplay = value;}
		}
		
		public string UserName
		{
			get {return _userName;}
			set {_userName = value;}
		}

		#endregion

		#region Data Members
		/// <summary>
		/// Ids start at -1 rather than 0, and every string field starts empty, so an unset client
		/// has no null strings unless a caller assigns null.
		/// </summary>
		private int _id = -1;
		private string _machineName = String.Empty;
		private string _description = String.Empty;
		private int _parentId = -1;
		private bool _isParent = false;
		private string _location = String.Empty;
		private string _locationDisplay = String.Empty;
		private string _userName = String.Empty;
        /// <summary>
        /// Left uninitialized, so it starts at the enum's zero value, DeploymentStatus.NA.
        /// </summary>
        private DeploymentStatus _status;
		#endregion
	}
}
