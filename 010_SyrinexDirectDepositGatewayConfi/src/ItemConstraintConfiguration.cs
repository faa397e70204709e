/*
 * Defines item constraint settings as a list of capture group constraints (ItemConstraintConfig)
 * and a configuration object that wraps them with an id (ItemConstraintConfiguration). The wrapper
 * moves its inner config to and from XML strings through XmlFactory. It clones by taking a new id
 * while keeping the same inner config.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Syrinex.Direct.Utility;
using Syrinex.Direct;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	public class ItemConstraintConfig
	{
		#region ctors
		/// <summary>
		/// Initializes a new instance of the ItemConstraintConfig class.
		/// </summary>
		public ItemConstraintConfig()
		{
			// Starts with an empty list, so constraints can be added without a null check.
			_captureGroupConstraints = new List<CaptureGroupConstraint>();
		}
		#endregion

		#region private members
		private List<CaptureGroupConstraint> _captureGroupConstraints;
		#endregion

		#region properties

		public List<CaptureGroupConstraint> CaptureGroupConstraints
		{
			get { return _captureGroupConstraints; }
			set { _captureGroupConstraints = value; }
		}
		#endregion

		#region static methods
		/// <summary>
		/// Loads an instance of this class from an xml string.
		/// </summary>
		/// <param name="xml">The xml string to load.</param>
		/// <returns>Returns an instance of the ItemConstraintConfig class.</returns>
		public static ItemConstraintConfig FromXml( string xml )
		{
			// Any parse exception becomes a null return, so callers check the result for null
			// rather than catching.
			try
			{
				return XmlFactory.FromXmlString<ItemConstraintConfig>( xml );
			}
			catch
			{
				return null;
			}
		}
		#endregion

	}

	#region class ItemConstraintConfiguration

	[XmlType( Namespace = "http://schemas.imaging.example/direct/depositgateway/config")]
	public class ItemConstraintConfiguration : ConfigurationObjectBase
	{
		#region members

		private System.Guid _itemConstraintConfigurationId;
		private ItemConstraintConfig _itemConstraintConfig = new ItemConstraintConfig();

		#endregion

		#region ctors

		public ItemConstraintConfiguration() : base()
		{
			// Each instance built here gets a fresh random id; the ObjectState constructor leaves
			// it at Guid.Empty.
			_itemConstraintConfigurationId = Guid.NewGuid();
		}

		internal ItemConstraintConfiguration( ObjectState state ) : 
			base ( state) { }

		#endregion

		#region properties

		public Guid ItemConstraintConfigurationId
		{
			get { return _itemConstraintConfigurationId; }
			set { _itemConstraintConfigurationId = value; }
		}

		public ItemConstraintConfig ItemConstraintConfig
		{
			get { return _itemConstraintConfig; }
			set { _itemConstraintConfig = value; }
		}

		#endregion

		#region utility

		/// <summary>
		/// Returns false and keeps the current config when parsing throws.
		/// </summary>
		public bool ReadConfigFromXml( string xml )
		{
			try
			{
				_itemConstraintConfig = XmlFactory.FromXmlString<ItemConstraintConfig>( xml);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Has no try/catch, unlike ReadConfigFromXml, so serialization errors reach the caller.
		/// </summary>
		public string WriteConfigToXml()
		{
			return XmlFactory.ToXmlString( this.ItemConstraintConfig); 
		}

		/// <summary>
		/// The copy gets a new id but refers to the same ItemConstraintConfig object, so changes to
		/// the constraints through either instance show in both.
		/// </summary>
		public object Clone()
		{
			ItemConstraintConfiguration itemConstraintConfiguration = new ItemConstraintConfiguration();
			itemConstraintConfiguration._itemConstraintConfigurationId = Guid.NewGuid();
			itemConstraintConfiguration._itemConstraintConfig = _itemConstraintConfig;
			return itemConstraintConfiguration;
		}
		#endregion




	}

	#endregion
}
