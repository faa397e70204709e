/*
 * Extends the text element with a lookup key and a fallback text, both serialized as XML
 * attributes. Draw with values copies the chosen text into Text, then uses the ordinary drawing.
 * The copy methods duplicate the base fields plus these two, keeping or renewing the Id.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syrinex.Imaging
{
	/// <summary>
	/// A text element whose text is taken at render time from the value stored under Key; a key
	/// missing from the values draws DefaultValue.
	/// </summary>
	[ComVisible(false)]
	[Serializable()]
	public class DynamicTextElement : TextElementBase
	{
		private string _key = string.Empty;
		private string _defaultValue = string.Empty;

		public DynamicTextElement()
			: base()
		{
		}

		[XmlAttribute]
		public string Key
		{
			get { return this._key; }
			// Null is stored as empty, because StringDictionary.ContainsKey throws on a null key.
			// The lookup ignores case.
			set { this._key = value ?? string.Empty; }
		}

		[XmlAttribute]
		public string DefaultValue
		{
			get { return this._defaultValue; }
			set { this._defaultValue = value ?? string.Empty; }
		}

		public void Draw(Graphics g, StringDictionary values)
		{
			// Text keeps the last value drawn after the call returns.
			this.Text = values.ContainsKey(this._key) ? values[this._key] : this._defaultValue;
			Draw(g);
		}

		protected override GraphicsElement CreateNonExactCopy()
		{
			// Builds on the exact copy and only replaces the Id.
			DynamicTextElement newElement = (DynamicTextElement)CreateExactCopy();
			newElement.Id = Guid.NewGuid();
			return newElement;
		}

		/// <summary>
		/// Copies each field by hand, so a field added to this class or its base must be added here
		/// too.
		/// </summary>
		protected override GraphicsElement CreateExactCopy()
		{
			DynamicTextElement newElement = new DynamicTextElement();
			newElement._text = this._text;
			newElement._fontName = this._fontName;
			newElement._emSize = this._emSize;
			newElement._unit = this._unit;
			newElement._format = this._format;
			newElement._fontStyle = this._fontStyle;
			newElement._location = this._location;
			newElement._size = this._size;
			newElement._key = this._key;
			newElement._defaultValue = this._defaultValue;
			newElement.Id = this.Id;
			return newElement;
		}
	}
}
