using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syrinex.Imaging
{
	/// <summary>
	/// Base class of the elements an ImageTemplate draws: a rectangle given by location and size,
	/// and an Id that exact copies keep.
	/// </summary>
	[ComVisible(false)]
	[Serializable()]
	public abstract class GraphicsElement : ICloneable
	{
		protected Point _location;
		protected Size _size;
		private Guid _id = Guid.NewGuid();

		public GraphicsElement()
		{
		}

		public GraphicsElement(Point location, Size size)
		{
			this._location = location;
			this._size = size;
		}

		[XmlAttribute]
		public Guid Id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		public Point Location
		{
			get { return this._location; }
			set { this._location = value; }
		}

		public Size Size
		{
			get { return this._size; }
			set { this._size = value; }
		}

		public virtual void Draw(Graphics g)
		{
		}

		/// <summary>
		/// A copy with a new Id.
		/// </summary>
		public object Clone()
		{
			return CreateNonExactCopy();
		}

		/// <summary>
		/// A copy that keeps the Id.
		/// </summary>
		public GraphicsElement CloneExact()
		{
			return CreateExactCopy();
		}

		protected abstract GraphicsElement CreateExactCopy();

		protected abstract GraphicsElement CreateNonExactCopy();
	}
}
