using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syrinex.Imaging
{
	/// <summary>
	/// A named image layout: its elements are drawn in order onto a white bitmap of the template's
	/// size, at 200 dpi like the captured check images.
	/// </summary>
	[ComVisible(false)]
	[Serializable()]
	public class ImageTemplate : ICloneable
	{
		private string _name = string.Empty;
		private Size _size = new Size(1200, 550);
		private List<GraphicsElement> _elements = new List<GraphicsElement>();

		[XmlAttribute]
		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}

		public Size Size
		{
			get { return this._size; }
			set { this._size = value; }
		}

		[XmlArray("GraphicsElements")]
		[XmlArrayItem(typeof(StaticTextElement)), XmlArrayItem(typeof(DynamicTextElement))]
		public List<GraphicsElement> Elements
		{
			get { return this._elements; }
			set { this._elements = value; }
		}

		/// <summary>
		/// The keys of the dynamic elements, in drawing order.
		/// </summary>
		public string[] GetDynamicKeys()
		{
			List<string> keys = new List<string>();
			foreach (GraphicsElement ge in this._elements)
			{
				if (ge is DynamicTextElement)
				{
					keys.Add(((DynamicTextElement)ge).Key);
				}
			}
			return keys.ToArray();
		}

		public Image RenderImage(StringDictionary values)
		{
			Bitmap bitmap = new Bitmap(this._size.Width, this._size.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			bitmap.SetResolution(200, 200);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				foreach (GraphicsElement ge in this._elements)
				{
					if (ge is DynamicTextElement)
					{
						((DynamicTextElement)ge).Draw(g, values);
					}
					else
					{
						ge.Draw(g);
					}
				}
			}
			return bitmap;
		}

		/// <summary>
		/// The copy holds exact copies of the elements, so their Ids stay the same.
		/// </summary>
		public object Clone()
		{
			ImageTemplate template = new ImageTemplate();
			template._name = this._name;
			template._size = this._size;
			foreach (GraphicsElement ge in this._elements)
			{
				template._elements.Add(ge.CloneExact());
			}
			return template;
		}
	}
}
