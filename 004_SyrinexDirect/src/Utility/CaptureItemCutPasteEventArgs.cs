/*
 * Carries a cut-and-paste of a capture item: the kind of operation, the item cut, the item it is
 * pasted before, and the collection involved. As a CancelEventArgs, it lets a handler set Cancel
 * to stop the operation.
 */
using System;
using System.ComponentModel;
using Syrinex.Direct.Collections;

namespace Syrinex.Direct.Utility
{
	public class CaptureItemCutPasteEventArgs : CancelEventArgs, ICloneable
	{
		private CaptureItemCutPasteEventType _type;
		private CaptureItemBase _cutItem;
		private CaptureItemBase _pasteBeforeItem;
		private CaptureItemCollection _items;

		public CaptureItemCutPasteEventArgs()
		{
		}

		public CaptureItemCutPasteEventArgs(CaptureItemCutPasteEventType type, CaptureItemBase cutItem, CaptureItemBase pasteBeforeItem, CaptureItemCollection items) : this()
		{
			this._type = type;
			this._cutItem = cutItem;
			this._pasteBeforeItem = pasteBeforeItem;
			this._items = items;
		}

		public CaptureItemCutPasteEventType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public CaptureItemBase CutItem
		{
			get { return _cutItem; }
			set { _cutItem = value; }
		}

		public CaptureItemBase PasteBeforeItem
		{
			get { return _pasteBeforeItem; }
			set { _pasteBeforeItem = value; }
		}

		public CaptureItemCollection Items
		{
			get { return _items; }
			set { _items = value; }
		}

		#region ICloneable Members

		/// <summary>
		/// Shallow copy: the clone refers to the same items and collection. Its Cancel starts at
		/// false rather than copying this instance's flag.
		/// </summary>
		public object Clone()
		{
			return new CaptureItemCutPasteEventArgs(this._type, this._cutItem, this._pasteBeforeItem, this._items);
		}

		#endregion ICloneable Members
	}
}
