/*
 * Adds the affected capture item, such as one that was replaced, to the standard list-change
 * arguments. It can also be built from existing arguments plus an item, keeping their type and
 * both indexes.
 */
using System;
using System.ComponentModel;

namespace Syrinex.Direct.Utility
{
	[Serializable]
	[System.Xml.Serialization.XmlType(Namespace = DirectNamespace.DirectUtil)]
	public class CaptureListChangedEventArgs : ListChangedEventArgs
	{
		// Summary:
		//			 Used to pass ReplacedItem along with List changed event.
		public CaptureItemBase Item;

		public CaptureListChangedEventArgs(ListChangedType type, int newIdx, int oldIdx, CaptureItemBase item)
			: base(type, newIdx, oldIdx)
		{
			Item = item;
		}

		public CaptureListChangedEventArgs(ListChangedEventArgs argBase, CaptureItemBase item)
			: this(argBase.ListChangedType, argBase.NewIndex, argBase.OldIndex, item)
		{
		}

		/// <summary>
		/// The two-argument base constructor sets OldIndex to -1.
		/// </summary>
		public CaptureListChangedEventArgs(ListChangedType type, int newIdx, CaptureItemBase item)
			: base(type, newIdx)
		{
			Item = item;
		}
	}
}
