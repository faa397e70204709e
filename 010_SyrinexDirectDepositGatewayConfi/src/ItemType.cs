using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Syrinex.Direct;
using Syrinex.Direct.Utility;
using Syrinex.Imaging;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	#region class ItemTypeConfig

	/// <summary>
	/// Holds the capture item types and image templates. Lookups match names exactly and are case
	/// sensitive, and only the first match is used when names repeat.
	/// </summary>
	[XmlType( Namespace = "http://schemas.imaging.example/direct/depositgateway/config")]
	public class ItemTypeConfig : XmlExtendable
	{
		#region ctors

		/// <summary>
		/// Initializes a new instance of the ItemTypeConfig class.
		/// </summary>
		public ItemTypeConfig() : base()
		{
			_itemTypes = new List<CaptureItemType>();
			_imageTemplates = new List<ImageTemplate>();
		}
		#endregion

		#region members

		private List<CaptureItemType> _itemTypes;
		private List<ImageTemplate> _imageTemplates;

		#endregion

		#region properties

		[XmlArray("ItemTypes")]
		[XmlArrayItem(typeof(Syrinex.Direct.CaptureItemType))]
		public List<CaptureItemType> ItemTypes
		{
			get { return _itemTypes; }
			set { _itemTypes = value; }
		}

		[XmlArray("ImageTemplates")]
		[XmlArrayItem( typeof(Syrinex.Imaging.ImageTemplate))]
		public List<ImageTemplate> ImageTemplates
		{
			get { return _imageTemplates; }
			set { _imageTemplates = value; }
		}

		#endregion

		#region methods

		/// <summary>
		/// Finds an item type with a specified name.
		/// </summary>
		/// <param name="name">The name of the item type to find.</param>
		/// <returns>Returns an instance of the item type class if succesful; otherwise, null.</returns>
		public CaptureItemType FindItemTypeByName(string name)
		{
			foreach (CaptureItemType itemType in _itemTypes)
			{
				if (itemType.Name == name)
				{
					return itemType;
				}
			}
			return null;
		}

		/// <summary>
		/// Finds an image template type with a specified name.
		/// </summary>
		/// <param name="name">The name of the image template to find.</param>
		/// <returns>Returns an instance of the image templates class if succesful; otherwise, null.</returns>
		public ImageTemplate FindImageTemplateByName(string name)
		{
			foreach (ImageTemplate itemType in _imageTemplates)
			{
				if (itemType.Name == name)
				{
					return itemType;
				}
			}
			return null;
		}

		/// <summary>
		/// Verifies that an item type with a particular name exists.
		/// </summary>
		/// <param name="name">The name of the item type to verify.</param>
		/// <returns>Returns true if sucessful; otherwise, false.</returns>
		public bool ItemTypeExists(string name)
		{
			foreach (CaptureItemType itemType in _itemTypes)
			{
				if (itemType.Name == name)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Verifies that an image template with a particular name exists.
		/// </summary>
		/// <param name="name">The name of the item type to verify.</param>
		/// <returns>Returns true if sucessful; otherwise, false.</returns>
		public bool ImageTemplateExists(string name)
		{
			foreach (ImageTemplate imageTemplate in _imageTemplates)
			{
				if (imageTemplate.Name == name)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Removes an item type.
		/// </summary>
		/// <param name="name">The name of the item type to remove.</param>
		/// <returns>Returns true if sucessful; otherwise, false.</returns>
		public bool RemoveItemType(string name)
		{
			CaptureItemType itemType = null;

			try
			{
				// search for the item type
				foreach (CaptureItemType t in _itemTypes)
				{
					if (t.Name == name)
					{
						itemType = t;
						break;
					}
				}
				// remove it if found
				if (itemType != null)
				{
					_itemTypes.Remove(itemType);
					// also check for image templates
					RemoveImageTemplate(name);
				}

			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Removes an image template.
		/// </summary>
		/// <param name="name">The name of the image template to remove.</param>
		/// <returns>Returns true if sucessful; otherwise, false.</returns>
		public bool RemoveImageTemplate(string name)
		{
			ImageTemplate imageTemplate = null;

			try
			{
				// search for the image template
				foreach ( ImageTemplate t in _imageTemplates)
				{
					if (t.Name == name)
					{
						imageTemplate = t;
						break;
					}
				}
				// remove it if found
				if (imageTemplate != null)
				{
					_imageTemplates.Remove(imageTemplate);
				}

			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		#endregion

		#region static methods

		/// <summary>
		/// Loads an instance of this class from an xml string.
		/// </summary>
		/// <param name="xml">The xml string to load.</param>
		/// <returns>Returns an instance of the ItemTypeConfig class.</returns>
		public static ItemTypeConfig FromXml(string xml)
		{
			try
			{
				return XmlFactory.FromXmlString<ItemTypeConfig>(xml);
			}
			catch
			{
				return null;
			}
		}
		#endregion
	}

	#endregion

	#region class ItemTypeConfiguration

	[XmlType( Namespace = "http://schemas.imaging.example/direct/depositgateway/config")]
	public class ItemTypeConfiguration : ConfigurationObjectBase
	{
		#region members

		private System.Guid _itemTypeConfigurationId;
		private ItemTypeConfig _itemCfg = new ItemTypeConfig();

		#endregion

		#region ctors

		/// <summary>
		/// Unlike ItemConstraintConfiguration, no id is generated here, so a new instance has
		/// Guid.Empty until one is assigned.
		/// </summary>
		public ItemTypeConfiguration() : base()
		{
		}

		internal ItemTypeConfiguration( ObjectState state ) : 
			base ( state) { }

		#endregion

		#region properties

		/// <summary>
		/// Gets or sets the item type id.
		/// </summary>
		public Guid ItemTypeConfigurationId
		{
			get { return _itemTypeConfigurationId; }
			set { _itemTypeConfigurationId = value; }
		}

		public ItemTypeConfig ItemTypeConfig
		{
			get { return _itemCfg; }
			set { _itemCfg = value; }
		}

		#endregion

		#region utility

		public bool ReadConfigFromXml( string xml )
		{
			try
			{
				_itemCfg = XmlFactory.FromXmlString<ItemTypeConfig>( xml);
			}
			catch
			{
				return false;
			}
			return true;
		}

		public string WriteConfigToXml()
		{
			return XmlFactory.ToXmlString( this.ItemTypeConfig); 
		}
		#endregion

		/// <summary>
		/// The copy gets a new id but shares the same ItemTypeConfig instance, so edits to item
		/// types through either object affect both.
		/// </summary>
		public object Clone()
		{
			ItemTypeConfiguration itemTypeConfiguration = new ItemTypeConfiguration();
			itemTypeConfiguration._itemTypeConfigurationId = Guid.NewGuid();
			itemTypeConfiguration._itemCfg = _itemCfg;
			return itemTypeConfiguration;
		}

	}

	#endregion
}
