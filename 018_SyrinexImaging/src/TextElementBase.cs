/*
 * Holds the text, font name, size, style, unit and format of a graphics element, and draws that
 * text in black inside the rectangle given by the element's location and size. The constructors
 * chain from most to least specific: the base stores location and size, then size, name and text
 * are set, then format, then unit. Every constructor takes its private font collection from
 * FontSingleton.Instance, which Draw reads when the font name is IDAutomationMICR.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;

using System.Xml.Serialization;
using System.ComponentModel;

namespace Syrinex.Imaging
{
	[ComVisible(false)]
	[Serializable()]
	public abstract class TextElementBase : GraphicsElement
	{
		#region Protected Fields
		protected string _fontName = string.Empty;
		protected string _text = string.Empty;
		protected float _emSize;
		protected StringFormat _format;
		protected FontStyle _fontStyle;
		private PrivateFontCollection _privateFonts;

		/// <summary>
		/// Left unset, this is GraphicsUnit.World, the zero value of the enum, which Draw treats as
		/// no unit chosen.
		/// </summary>
		protected GraphicsUnit _unit { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Leaves the text and font name empty, the size zero, the format null and the unit World
		/// until the properties fill them in.
		/// </summary>
		public TextElementBase()
		{
			_privateFonts = FontSingleton.Instance;
		}

		public TextElementBase(string text, string fontName, float emSize, Point location, Size size)
			: base(location, size)
		{
			this._emSize = emSize;
			this._fontName = fontName;
			this._text = text;
			_privateFonts = FontSingleton.Instance;
		}

		public TextElementBase(string text, string fontName, float emSize, StringFormat format, Point location, Size size)
			:this(text, fontName, emSize, location, size)
		{
			this._format = format;
		}

		public TextElementBase(string text, string fontName, float emSize, GraphicsUnit unit, StringFormat format, Point location, Size size)
			:this( text,  fontName,  emSize,  format,  location,  size)
		{
			this._unit = unit;
		}
		#endregion Constructors

		#region Public Properties

		[XmlAttribute]
		public float EmSize
		{
			get
			{
				return this._emSize;
			}
			set
			{
				_emSize = value;
			}
		}

		[XmlAttribute]
		public FontStyle FontStyle
		{
			get
			{
				return this._fontStyle;
			}
			set
			{
				this._fontStyle = value;
			}
		}

		[XmlAttribute]
		public string FontName
		{
			get
			{
				return this._fontName;
			}
			set
			{
				this._fontName = value;
			}
		}

		[XmlAttribute]
		[Browsable(false)]
		public GraphicsUnit Unit
		{
			get
			{
				return this._unit;
			}
			set
			{
				this._unit = value;
			}
		}

		[Browsable(false)]
		public StringFormat Format
		{
			get
			{
				return this._format;
			}
			set
			{
				this._format = value;
			}
		}

		public string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				// Null is stored as an empty string, so Draw and the copies never get a null text.
				if (value != null)
				{
					this._text = value;
				}
				else
					this._text = string.Empty;
			}
		}
		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// The font and the brush are created and disposed on every call, so no GDI+ objects are
		/// held between calls.
		/// </summary>
		public override void Draw(Graphics g)
		{
			// The name "IDAutomationMICR" selects the first private font family, whose size uses
			// the Font default unit of points. Every other font name is created with the size in
			// pixels. A Unit other than the default World overrides the unit in both cases.
			using (Font fnt = this._fontName.Equals("IDAutomationMICR")? new Font(_privateFonts.Families[0], this._emSize, this._fontStyle, this._unit == GraphicsUnit.World ? GraphicsUnit.Point : this._unit) : new Font(this._fontName, this._emSize, this._fontStyle, this._unit == GraphicsUnit.World ? GraphicsUnit.Pixel : this._unit))
			using (SolidBrush brush = new SolidBrush(Color.Black))
			{
				// The format is optional, and null picks the DrawString overload that takes no
				// StringFormat.
				if (this._format == null)
				{
					//default c# behaviout is left-align.
					g.DrawString(
						this._text,
						fnt,
						brush,
						new RectangleF(this._location, this._size));
				}
				else
				{
					g.DrawString(
						this._text,
						fnt,
						brush,
						new RectangleF(this._location, this._size),
						this._format);
				}
			}
		}
		#endregion Public Methods
	}
}
