using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex.ComponentModel;


namespace Syrinex.Direct.Configuration
{	
	/// <summary>
	/// Base class for all configuration representing classes.
	/// </summary>
	[Serializable()]
	[ComVisible(false)]
	[TypeConverter(typeof(UntitledExpandableObjectConverter))]
	public abstract class ConfigurationBase : XmlBase, IGuidContainer, System.ICloneable
	{
		#region Private Fields

		private Version _version = null;
		private Guid _guid = Guid.Empty;
		#endregion Private Fields

		#region Construction 

		public ConfigurationBase( )
		{
			// Assigned through the property, so the null check in the Version setter also guards
			// this initial value.
			this.Version		= new Version(0,0,0,0);
			_guid = System.Guid.NewGuid();
		}
		#endregion Construction 

		#region Public Properties

		
		public Version Version
		{
			get
			{return _version;}
			set
			{
				// ReferenceEquals avoids any overloaded == on Version; assigning null throws and
				// leaves the previous version in place.
				if (System.Object.ReferenceEquals(value,null))
				{
					throw new ArgumentException("Value cannot be null.", "Version");
				}
				_version = value;
			}
		}
		public Guid Id
		{
			get
			{return _guid;}
			set
			{_guid = value;}
		}
		#endregion Public Properties
		#region Configuration member
		[Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public abstract string DefaultFileName
		{get;}
		#endregion Configuration member
		#region Abstract cloning members

		public abstract object Clone();
			

		#endregion Abstract cloning members


	}
}
