/*
 * Describes a configuration object in compact form: id, name, display name, type, an optional
 * reference to the full ConfigurationObjectBase, and a dictionary of extra keyed properties.
 * Instances sort by Name through CompareTo and can be cloned without carrying the full object.
 */
using System;
using System.Xml.Serialization;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	[Serializable]
	[XmlType( Namespace = "http://schemas.imaging.example/direct/depositgateway/config")]
	public class LightWeightConfigObject : IComparable, ICloneable
	{
		#region members

		private ConfigurationObjectBase _configObject;

		private ConfigObjectType _configType;

		private Guid _id = Guid.Empty;

		private string _name = String.Empty;

		private string _displayName = String.Empty;

		private XmlSerializableDictionary _properties = new XmlSerializableDictionary();

		#endregion

		#region ctors

		public LightWeightConfigObject() : 
			base () { }

		/// <summary>
		/// Uses the name as the display name as well.
		/// </summary>
		public LightWeightConfigObject( Guid id, string name, ConfigObjectType configType) : 
			this( id, name, name, configType) { }

		public LightWeightConfigObject( Guid id, string name, string displayName, ConfigObjectType configType) : 
			base() { _id = id; _name = name; _displayName = displayName; _configType = configType;}

		#endregion




		#region properties

		public Guid Id
		{
			get { return _id; }
			set  { _id = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string DisplayName
		{
			get { return _displayName; }
			set  { _displayName = value; }
		}


		public ConfigurationObjectBase ConfigObject
		{
			get { return _configObject; }
			set{ _configObject = value;}
		}

		public ConfigObjectType ConfigType
		{
			get { return _configType; }
			set { _configType = value; }
		}

		public XmlSerializableDictionary Properties
		{
			get { return _properties; }
			set { _properties = value; }
		}
		#endregion

		#region IComparable Members

		/// <summary>
		/// Orders by Name using string.CompareTo. Any argument that is not a
		/// LightWeightConfigObject, null included, throws ArgumentException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if ( obj is LightWeightConfigObject )
			{
				LightWeightConfigObject ins = (LightWeightConfigObject) obj;

				return this._name.CompareTo( ins.Name);
			}
			throw new ArgumentException("Object is not a LightWeightConfigObject.");
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// The clone carries only Id, Name and ConfigType. ConfigObject is null, DisplayName is
		/// String.Empty, and Properties is a new empty dictionary from the field initializer.
		/// </summary>
		public object Clone()
		{
			return new LightWeightConfigObject() { Id = this._id, Name = this._name, ConfigObject = null, ConfigType = this._configType };
		}

		#endregion
		#region utility methods

		public override string ToString()
		{
			// Falls back to object.ToString, the type name, when Name is the empty string.
			if ( this.Name != string.Empty) return this.Name;
			return base.ToString();
		}


		/// <summary>
		/// Returns the stored value's ToString for a present key, and String.Empty for a missing
		/// key.
		/// </summary>
		public string  GetPropertyValue( string key ) 
		{
			if ( _properties.ContainsKey(key)) return _properties[key].ToString();
			else return string.Empty;
		}
		#endregion	
	}

}
