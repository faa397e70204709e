using System;
using System.ComponentModel;
using System.Diagnostics;
using Syrinex.Direct.Utility;
using Syrinex.Direct.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Syrinex.Direct.Common;
using System.Xml.Xsl;
using System.Xml.Serialization;

namespace Syrinex.Direct
{
	/// <summary>
	/// <para>Represents a CaptureItemType, a type technically associated with a given item.</para>
	/// </summary>
	/// <remarks> 
	/// <para>CaptureItemType are a basic way in the ViewPoint system to classify the contents of 
	/// an item. The runtime has two built-in CaptureItemTypes <see cref="Unassigned"/> and <see cref="Error"/>.
	/// There are many system defined types as well.</para> 
	/// <para>The main idea behind item types is to allow items to only go through
	/// certain validation checks based upon the characteristics of that item type - 
	/// for example, we might not necessarily want to perform double printed serial 
	/// number detection on an item classified as a reject item.</para>
	/// <para>At the conclusion of recognition, items that cannot match system defined
	/// item types get automatically classified by the runtime as <see cref="Unassigned"/> item 
	/// types.</para>
	/// </remarks>
	[Serializable()]
	public class CaptureItemType : NameBase
	{
		/// <summary>
		/// The default unassigned ItemTypeName
		/// </summary>
		public const string UnassignedItemTypeName = "Unassigned";
		/// <summary>
		/// The default error ItemTypeName
		/// </summary>
		public const string ErrorItemTypeName = "Error";

		bool _isVirtual;

		int _validTests = (int)AnalysisTests.NotSpecified;

		/// <summary>
		/// Tracks the available CaptureItemType objects for a given instance of the ImageRecognition service.
		/// </summary>
		private static CaptureItemTypeCollection _availableItemTypes;

		ItemType _type = ItemType.None;

		[Flags]
		public enum PropertyFlags
		{
			None = 0,
			ItemType = 1,
			FrontImageCaptureRegions = 2
		}

		PropertyFlags _propertyFlags = PropertyFlags.None;

		private void SetProperty(PropertyFlags propertyFlag)
		{
			_propertyFlags |= propertyFlag;
		}

		public bool IsPropertySet(PropertyFlags propertyFlag)
		{
			// True only when every bit of the given flag is set; None is always reported as set.
			return (_propertyFlags & propertyFlag) == propertyFlag;
		}

		/// <summary>
		/// Creates a new instance of an ItemType object.
		/// </summary>
		public CaptureItemType()
			: base()
		{ }

		/// <summary>
		/// Creates a new instance of an ItemType object.
		/// </summary>
		/// <param name="itemTypeName">A string value containing the name of the ItemType.</param>
		public CaptureItemType(string itemTypeName)
			: base(itemTypeName)
		{ }

		string _description = string.Empty;

		/// <summary>
		/// An arbitrary string value describing the ItemType.
		/// </summary>
		public string Description
		{
			get { return _description; }
			set
			{
				if (value != null)
					_description = value;
				else
					_description = string.Empty;
			}
		}

		string _displayName = string.Empty;

		public string DisplayName
		{
			get { return _displayName; }
			set
			{
				if (value != null)
					_displayName = value;
				else
					_displayName = string.Empty;
			}
		}

		/// <summary>
		/// Determines whether a given CaptureItemType is vitual or not.
		/// </summary>
		/// <value>A boolean value where true indicates a virtual item type.</value>
		public bool IsVirtual
		{
			get { return _isVirtual; }
			set { _isVirtual = value; }
		}

		/// <summary>
		/// Tracks the available CaptureItemType objects for a given instance of the ImageRecognition service.
		/// </summary>
		public static CaptureItemTypeCollection AvailableItemTypes
		{
			get 
			{
				return _availableItemTypes;
			}
			set { _availableItemTypes = value; }
		}

		/// <summary>
		/// An built-in generic unassigned CaptureItemType.
		/// </summary>
		/// <remarks> <para>All items that cannot be classified into a ImageRecognition defined type get programmatically
		/// classified into this item type.</para> </remarks>
		public static CaptureItemType Unassigned
		{
			get { return _unassignedType; }
		}


		/// <summary>
		/// An built-in generic error CaptureItemType.
		/// </summary>
		public static CaptureItemType Error
		{
			get { return _errorType; }
		}


		/// <summary>
		/// Gets a specified CaptureItemType object from the AvailableItemTypes object.
		/// </summary>
		/// <param name="itemTypeName">A string value containing the name of the CaptureItemType object
		/// to retrieve.</param>
		/// <returns>An <see cref="Syrinex.Direct.CaptureItemType"/> object.</returns>
		public static CaptureItemType GetAvailableTypeByName(string itemTypeName)
		{
			// Throws when the available types have not been loaded.
			return _availableItemTypes[itemTypeName];
		}

		/// <summary>
		/// These fields are public and mutable, so replacing one changes what Unassigned and Error
		/// return.
		/// </summary>
		public static CaptureItemType _unassignedType = new CaptureItemType("Unassigned");
		public static CaptureItemType _errorType = new CaptureItemType("Error");

		public void SetValidTests(AnalysisTests tests)
		{
			_validTests = (int)tests;
		}

		public AnalysisTests GetValidTests()
		{
			return (AnalysisTests)this._validTests; ;
		}

		public int ValidTests
		{
			get { return this._validTests; }
			set { _validTests = value; }
		}

		public ItemType Type
		{
			get { return _type; }
			set
			{
				_type = value;
				// Records that Type was assigned explicitly, so a set value of None can be told
				// apart from the default.
				SetProperty(PropertyFlags.ItemType);
			}
		}

		public bool IsValidTest(AnalysisTests test)
		{
			AnalysisTests tests = (AnalysisTests)ValidTests;

			// True when any bit of the requested tests is set, not only when all of them are.
			if ((tests & test) == 0)
				return false;

			return true;

		}
	}


	/// <summary>
	/// Represents a key associated with a CaptureItemType.
	/// </summary>
	[Serializable()]
	[DebuggerDisplay("{Name}")]
	[XmlType(Namespace = DirectXml.DirectNamespaceUri)]
	public class CaptureKey : NameBase
	{
		CaptureKeyType _keyType = null;

		int _length = 0;
		string _keyTypeName = string.Empty;
		System.Data.SqlDbType _sqlType = System.Data.SqlDbType.VarChar;
		string _tableName = string.Empty;

		public CaptureKey()
			: base()
		{

		}

		/// <summary>
		/// Holds the SqlDbType for a given key.
		/// </summary>
		public System.Data.SqlDbType SqlType
		{
			get { return _sqlType; }
			set { _sqlType = value; }
		}

		/// <summary>
		/// Holds the length of the SQL database field.
		/// </summary>
		public int Length
		{
			get { return _length; }
			set { _length = value; }
		}

		/// <summary>
		/// Holds the name of the DataTableProvider used to validate this key.
		/// </summary>
		public string TableName
		{
			get { return _tableName; }
			set { _tableName = value; }
		}

		/// <summary>
		/// Holds the name of the CaptureKeyType that defines validation routines for this key.
		/// </summary>
		public string KeyTypeName
		{
			get { return _keyTypeName; }
			set { _keyTypeName = value; }
		}

		/// <summary>
		/// Returns the CaptureKeyType instance for this CaptureKey.
		/// </summary>
		/// <returns></returns>
		public CaptureKeyType GetCaptureKeyType()
		{
			// Returns null when no key types are loaded, otherwise whatever the collection yields
			// for KeyTypeName.
			if (CaptureKeyType.AvailableKeyTypes == null)
				return null;

			return CaptureKeyType.AvailableKeyTypes[KeyTypeName];
		}

		[ComVisible(false)]
		public override bool Equals(object obj)
		{
			CaptureKey other = obj as CaptureKey;
			// Keys are equal by name alone; the type, length and table are ignored, which matches
			// the name-based hash code.
			if (other != null && other.Name == this.Name)
				return true;
			return false;
		}
		[ComVisible(false)]
		public override int GetHashCode()
		{
			// Throws when Name is null.
			return this.Name.GetHashCode();
		}
	}

	/// <summary>
	/// Represents a key that can be contained by a CaptureItemType - 
	/// defines the valid pattern that the key must match.
	/// </summary>
	[Serializable()]
	[XmlType(Namespace = DirectXml.DirectNamespaceUri)]
	[DebuggerDisplay("{Name}")]
	public class CaptureKeyType : NameBase
	{
		/// <summary>
		/// Specifies the collection of possible CaptureKeyTypes objects.
		/// </summary>
		private static CaptureKeyTypeCollection _availableKeyTypes;

		/// <summary>
		/// Holds the actual regular expression object.
		/// </summary>
		System.Text.RegularExpressions.Regex _regex = null;

		/// <summary>
		/// Holds the regular expression string itself.
		/// </summary>
		string _regularExpression = string.Empty;

		static CaptureKeyType()
		{
		}

		public CaptureKeyType()
			: base()
		{
			this.PickListItems = new List<string>();
		}

		/// <summary>
		/// Gets or sets the .NET flavor System.Text.RegularExpression.Regex expression that this key type must
		/// match in order to be valid.
		/// </summary>
		public string RegularExpression
		{
			get { return _regularExpression; }
			set
			{
				if (value != null)
				{
					_regularExpression = value;
					// A new Regex is built on each assignment, so an invalid pattern throws here
					// and leaves the previous pattern and regex in place.
					_regex = new System.Text.RegularExpressions.Regex(_regularExpression);
				}
				else
				{
					_regularExpression = string.Empty;
					_regex = null;
				}
			}
		}

		/// <summary>
		/// Holds the strings of the picklist entries. These would be abbreviated short descriptive
		/// entries.
		/// </summary>
		public List<string> PickListItems { get; set; }

		/// <summary>
		/// Determines whether the given value matches the regular expression.
		/// </summary>
		/// <param name="val">A string value to check.</param>
		/// <returns>A boolean value indicating if the given value matches the regular express.</returns>
		public bool IsMatch(string val)
		{
			// Throws when no pattern has been set, because the regex is then null.
			bool result = _regex.IsMatch(val);
			return result;
		}

		/// <summary>
		/// Specifies the collection of possible CaptureKeyTypes objects.
		/// </summary>
		public static CaptureKeyTypeCollection AvailableKeyTypes
		{
			get { return _availableKeyTypes; }
			set { _availableKeyTypes = value; }
		}
	}



}
