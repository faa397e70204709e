/*
 * Defines a text element whose two copy methods both build the copy through the seven-argument
 * constructor from this element's text, font name, size, unit, format, location and size, then set
 * FontStyle. The two copies differ only in whether the copy gets a fresh Id or keeps this
 * element's Id.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syrinex.Imaging
{
	[ComVisible(false)]
	[Serializable()]
	public class StaticTextElement : TextElementBase
	{
		#region Constructors

		public StaticTextElement()
			:base()
		{
		}

		public StaticTextElement(string text, string fontName, float emSize, Point location, Size size)
			: base(text, fontName, emSize, location, size)
		{
		}

		public StaticTextElement(string text, string fontName, float emSize, StringFormat format, Point location, Size size)
			: base(text, fontName, emSize, format, location, size)
		{
		}

		public StaticTextElement(string text, string fontName, float emSize, GraphicsUnit unit, StringFormat format, Point location, Size size)
			: base(text, fontName, emSize, unit, format, location, size)
		{
		}
		#endregion Constructors

		/// <summary>
		/// Used in the clone and CloneExact methods
		/// </summary>
		/// <returns></returns>
		protected override GraphicsElement CreateNonExactCopy()
		{
			// The format reference is passed as it is, so the copy and this element share one
			// StringFormat object.
			StaticTextElement newElement =
				new StaticTextElement(
				this._text,
					this._fontName,
					this._emSize,
					this._unit,
					this._format,
					this._location,
					this._size);
			// FontStyle is not a constructor argument, so it is copied here; leaving this out
			// gives the copy the default Regular style.
			newElement.FontStyle = this._fontStyle;
			newElement.Id = Guid.NewGuid();

			return newElement;
		}

		/// <summary>
		/// used in the CloneExact method
		/// </summary>
		/// <returns></returns>
		protected override GraphicsElement CreateExactCopy()
		{
			StaticTextElement newElement =
				new StaticTextElement(
				this._text,
					this._fontName,
					this._emSize,
					this._unit,
					this._format,
					this._location,
					this._size);
			newElement.FontStyle = this._fontStyle;
			newElement.Id = this.Id;

			return newElement;
		}
	}
}
