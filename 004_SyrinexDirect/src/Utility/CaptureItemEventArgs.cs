/*
 * Extends the property-change arguments with the capture item involved and an optional index, for
 * events raised about one item.
 */
using System;

namespace Syrinex.Direct.Utility
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Xml.Serialization.XmlType(Namespace = DirectNamespace.DirectUtil)]
	public class CaptureItemEventArgs : ExtendedPropertyChangedEventArgs
	{
		private CaptureItemBase _item;
		/// <summary>
		/// -1 means no index. Only the five-argument constructor or the setter changes it; the
		/// other constructors leave it at -1.
		/// </summary>
		private int _index = -1;

		public CaptureItemEventArgs() : base()
		{}

		public CaptureItemEventArgs(CaptureItemBase item)	:this() {
			this.Item = item;}

		public CaptureItemEventArgs(CaptureItemBase item, string propName, object oldValue, object newValue) : base(propName, oldValue, newValue)
		{
			this.Item = item;
		}

		public CaptureItemEventArgs(CaptureItemBase item, string propName, object oldValue, object newValue, int index) : base(propName, oldValue, newValue)
		{
			this.Item = item;
			this.Index = index;
		}

		public CaptureItemBase Item
		{
			get { return _item; }
			set { _item = value; }
		}

		public int Index
		{
			get { return _index; }
			set { _index = value; }
		}
	}
}
