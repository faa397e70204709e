// Stand-in for the Infragistics WinForms controls (commercial, not served): the UltraListView that the installer's
// pages call, drawn on a plain scrollable control. A details list: the column headers, then the items (under their
// group's header when groups are shown), each with its check box, image and value in the main column and its
// sub-items in the visible sub-item columns. Check states change only through code (the project's handler toggles
// them on MouseDown); disabled items are drawn grey and the active item gets a focus frame.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinListView
{
	public enum SelectionType { Default, None, Single, Extended }
	public enum UltraListViewStyle { List, Details }
	public enum AutoFitColumns { None, ResizeAllColumns }
	public enum CheckBoxStyle { None, CheckBox }
	[Flags]
	public enum ColumnAutoSizeMode { None = 0, Header = 1, VisibleItems = 2, AllItems = 4, HeaderAndVisibleItems = 3, VisibleItemsAndHeader = 3 }

	public class ItemCheckStateChangedEventArgs : EventArgs
	{
		public ItemCheckStateChangedEventArgs(UltraListViewItem item) { Item = item; }
		public UltraListViewItem Item { get; }
	}

	public delegate void ItemCheckStateChangedEventHandler(object sender, ItemCheckStateChangedEventArgs e);

	public class UltraListViewSubItem
	{
		private object _value;
		internal UltraListView Owner;
		public UltraListViewSubItem() { }
		/// <summary>
		/// The appearance argument is dropped in this stub, so the sub-item keeps only its value,
		/// while Infragistics uses it as the sub-item's Appearance.
		/// </summary>
		public UltraListViewSubItem(object value, Appearance appearance) { _value = value; }
		public object Value { get { return _value; } set { _value = value; Owner?.Changed(); } }
		public object Tag { get; set; }
	}

	/// <summary>An item's sub-items by column position; a position not yet used gives a new empty sub-item.</summary>
	public class UltraListViewSubItemsCollection
	{
		private readonly UltraListViewItem _item;
		private readonly List<UltraListViewSubItem> _list = new List<UltraListViewSubItem>();
		internal UltraListViewSubItemsCollection(UltraListViewItem item) { _item = item; }
		public UltraListViewSubItem this[int index]
		{
			get
			{
				while (_list.Count <= index) _list.Add(new UltraListViewSubItem { Owner = _item.Owner });
				return _list[index];
			}
		}
		internal void SetOwner(UltraListView owner) { foreach (UltraListViewSubItem s in _list) s.Owner = owner; }
		internal void AddRange(UltraListViewSubItem[] items) { if (items != null) _list.AddRange(items); }
	}

	public class UltraListViewItem
	{
		private object _value;
		private CheckState _checkState;
		private bool _enabled = true;
		private UltraListViewGroup _group;
		private Appearance _appearance;
		internal UltraListView Owner;

		public UltraListViewItem() { SubItems = new UltraListViewSubItemsCollection(this); }

		public UltraListViewItem(object value, UltraListViewSubItem[] subItems, Appearance appearance) : this()
		{
			_value = value;
			SubItems.AddRange(subItems);
			_appearance = appearance;
		}

		public string Key { get; set; }
		public object Tag { get; set; }
		public UltraListViewSubItemsCollection SubItems { get; }
		public object Value { get { return _value; } set { _value = value; Owner?.Changed(); } }
		public bool Enabled { get { return _enabled; } set { _enabled = value; Owner?.Changed(); } }
		public UltraListViewGroup Group { get { return _group; } set { _group = value; Owner?.Changed(); } }

		public Appearance Appearance
		{
			get
			{
				if (_appearance == null) _appearance = new Appearance();
				_appearance.Changed -= AppearanceChanged;
				_appearance.Changed += AppearanceChanged;
				return _appearance;
			}
		}

		public CheckState CheckState
		{
			get { return _checkState; }
			set
			{
				if (_checkState == value) return;
				_checkState = value;
				Owner?.OnItemCheckStateChanged(this);
			}
		}

		public int Index { get { return Owner == null ? -1 : Owner.Items.IndexOf(this); } }
		public bool IsActive { get { return Owner != null && Owner.ActiveItem == this; } }
		public void Activate() { if (Owner != null) { Owner.ActiveItem = this; Owner.Changed(); } }

		internal void SetOwner(UltraListView owner)
		{
			Owner = owner;
			SubItems.SetOwner(owner);
		}

		private void AppearanceChanged(object sender, EventArgs e) { Owner?.Changed(); }
	}

	public abstract class UltraListViewColumnBase
	{
		public string Key { get; set; }
		public string Text { get; set; }
		public int Width { get; set; } = 100;
		public ColumnAutoSizeMode AutoSizeMode { get; set; }
		public DefaultableBoolean AllowSorting { get; set; }
		public DefaultableBoolean AllowMoving { get; set; }
		public int VisiblePositionInDetailsView { get; set; }
	}

	public class UltraListViewMainColumn : UltraListViewColumnBase
	{
	}

	public class UltraListViewSubItemColumn : UltraListViewColumnBase
	{
		public UltraListViewSubItemColumn() { }
		public UltraListViewSubItemColumn(string key) { Key = key; }
		public DefaultableBoolean VisibleInDetailsView { get; set; }
	}

	public class UltraListViewGroup
	{
		public string Key { get; set; }
		public string Text { get; set; }
		public object Tag { get; set; }
	}

	public class UltraListViewItemsCollection : KeyedList<UltraListViewItem>
	{
		private readonly UltraListView _owner;
		internal UltraListViewItemsCollection(UltraListView owner) : base(i => i.Key) { _owner = owner; }

		protected override void InsertItem(int index, UltraListViewItem item)
		{
			base.InsertItem(index, item);
			item.SetOwner(_owner);
			_owner.Changed();
		}

		protected override void RemoveItem(int index)
		{
			this[index].SetOwner(null);
			base.RemoveItem(index);
			_owner.Changed();
		}

		protected override void ClearItems()
		{
			foreach (UltraListViewItem item in this) item.SetOwner(null);
			base.ClearItems();
			_owner.ActiveItem = null;
			_owner.Changed();
		}

		public new UltraListViewItemEnumerator GetEnumerator() { return new UltraListViewItemEnumerator(this); }

		public class UltraListViewItemEnumerator : IEnumerator<UltraListViewItem>
		{
			private readonly UltraListViewItemsCollection _items;
			private int _index = -1;
			internal UltraListViewItemEnumerator(UltraListViewItemsCollection items) { _items = items; }
			public UltraListViewItem Current { get { return _items[_index]; } }
			object System.Collections.IEnumerator.Current { get { return Current; } }
			public bool MoveNext() { return ++_index < _items.Count; }
			public void Reset() { _index = -1; }
			public void Dispose() { }
		}
	}

	public class UltraListViewGroupsCollection : KeyedList<UltraListViewGroup>
	{
		private readonly UltraListView _owner;
		internal UltraListViewGroupsCollection(UltraListView owner) : base(g => g.Key) { _owner = owner; }
		public UltraListViewGroup Add(string key, string text)
		{
			UltraListViewGroup group = new UltraListViewGroup { Key = key, Text = text };
			Add(group);
			_owner.Changed();
			return group;
		}
	}

	public class UltraListViewItemSettings
	{
		public DefaultableBoolean AllowEdit { get; set; }
		/// <summary>
		/// No selection is kept in this stub: no item is ever selected, and clicks neither select
		/// nor activate, whereas Infragistics selects items on click as SelectionType allows. Only
		/// Activate from code sets the focus frame.
		/// </summary>
		public SelectionType SelectionType { get; set; }
	}

	public class UltraListViewDetailsSettings
	{
		/// <summary>
		/// Column sorting, moving and sizing settings are only stored: the header row here takes no
		/// mouse input, whereas Infragistics lets the user click headers to sort and drag them to
		/// resize or reorder unless these are turned off.
		/// </summary>
		public bool AllowColumnMoving { get; set; } = true;
		public bool AllowColumnSizing { get; set; } = true;
		public bool AllowColumnSorting { get; set; } = true;
		/// <summary>
		/// AutoFitColumns and ColumnAutoSizeMode are only stored, and every column keeps its Width,
		/// whereas Infragistics resizes columns to fill the control or fit their contents.
		/// </summary>
		public AutoFitColumns AutoFitColumns { get; set; }
		public CheckBoxStyle CheckBoxStyle { get; set; }
		public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
		public bool ColumnsShowSortIndicators { get; set; } = true;
		public bool FullRowSelect { get; set; }
		public Size ImageSize { get; set; } = new Size(16, 16);
		public bool SubItemColumnsVisibleByDefault { get; set; } = true;
	}

	public class UltraListViewListSettings
	{
		public CheckBoxStyle CheckBoxStyle { get; set; }
		public Size ImageSize { get; set; } = new Size(16, 16);
		/// <summary>
		/// MultiColumn is ignored. In List view this stub draws the same single column of rows as
		/// in Details, without the header row, whereas Infragistics wraps a List view's items into
		/// columns.
		/// </summary>
		public bool MultiColumn { get; set; } = true;
	}

	public class GroupHeaderMargins
	{
		public int Top { get; set; }
		public int Bottom { get; set; }
	}

	public class UltraListView : ScrollableControl, ISupportInitialize
	{
		private AppearanceBase _appearance;

		public UltraListView()
		{
			Items = new UltraListViewItemsCollection(this);
			Groups = new UltraListViewGroupsCollection(this);
			SubItemColumns = new KeyedList<UltraListViewSubItemColumn>(c => c.Key);
			DoubleBuffered = true;
			ResizeRedraw = true;
			AutoScroll = true;
			BackColor = SystemColors.Window;
		}

		public event ItemCheckStateChangedEventHandler ItemCheckStateChanged;

		public AppearanceBase Appearance
		{
			get { return _appearance ?? (Appearance = new Appearance()); }
			set { AppearanceBase.Attach(ref _appearance, value, AppearanceChanged); }
		}

		private void AppearanceChanged(object sender, EventArgs e) { Invalidate(); }

		/// <summary>
		/// The border style is only stored and no border is drawn here, whereas Infragistics draws
		/// the list view's border in this style.
		/// </summary>
		public UIElementBorderStyle BorderStyle { get; set; }
		public UltraListViewItemsCollection Items { get; }
		public UltraListViewGroupsCollection Groups { get; }
		public KeyedList<UltraListViewSubItemColumn> SubItemColumns { get; }
		public UltraListViewMainColumn MainColumn { get; } = new UltraListViewMainColumn();
		public UltraListViewItemSettings ItemSettings { get; } = new UltraListViewItemSettings();
		public UltraListViewDetailsSettings ViewSettingsDetails { get; } = new UltraListViewDetailsSettings();
		public UltraListViewListSettings ViewSettingsList { get; } = new UltraListViewListSettings();
		public GroupHeaderMargins GroupHeaderMargins { get; } = new GroupHeaderMargins();
		public DefaultableBoolean GroupHeadersVisible { get; set; }
		public bool ShowGroups { get; set; } = true;
		public DefaultableBoolean UseFlatMode { get; set; }
		public DefaultableBoolean UseOsThemes { get; set; }
		public UltraListViewStyle View { get; set; }
		internal UltraListViewItem ActiveItem { get; set; }

		public List<UltraListViewItem> CheckedItems
		{
			get
			{
				List<UltraListViewItem> items = new List<UltraListViewItem>();
				foreach (UltraListViewItem item in Items) if (item.CheckState == CheckState.Checked) items.Add(item);
				return items;
			}
		}

		public void BeginInit() { }
		public void EndInit() { Changed(); }

		/// <summary>The item whose row holds the point (client coordinates), or null.</summary>
		public UltraListViewItem ItemFromPoint(int x, int y, bool ignoreSubItems)
		{
			foreach (KeyValuePair<object, Rectangle> row in Rows())
			{
				UltraListViewItem item = row.Key as UltraListViewItem;
				if (item != null && row.Value.Contains(x, y - AutoScrollPosition.Y)) return item;
			}
			return null;
		}

		internal void OnItemCheckStateChanged(UltraListViewItem item)
		{
			Changed();
			ItemCheckStateChanged?.Invoke(this, new ItemCheckStateChangedEventArgs(item));
		}

		internal void Changed()
		{
			if (InvokeRequired) { BeginInvoke(new MethodInvoker(Changed)); return; }
			int bottom = RowHeight;
			foreach (KeyValuePair<object, Rectangle> row in Rows()) bottom = row.Value.Bottom;
			AutoScrollMinSize = new Size(0, bottom);
			Invalidate();
		}

		private int RowHeight { get { return Math.Max(Font.Height, ImageSize.Height) + 4; } }
		private Size ImageSize { get { return View == UltraListViewStyle.Details ? ViewSettingsDetails.ImageSize : ViewSettingsList.ImageSize; } }
		private bool CheckBoxes { get { return (View == UltraListViewStyle.Details ? ViewSettingsDetails.CheckBoxStyle : ViewSettingsList.CheckBoxStyle) == CheckBoxStyle.CheckBox; } }

		private List<UltraListViewSubItemColumn> VisibleColumns()
		{
			List<UltraListViewSubItemColumn> columns = new List<UltraListViewSubItemColumn>();
			if (View != UltraListViewStyle.Details) return columns;
			foreach (UltraListViewSubItemColumn c in SubItemColumns)
			{
				if (c.VisibleInDetailsView == DefaultableBoolean.True || (c.VisibleInDetailsView == DefaultableBoolean.Default && ViewSettingsDetails.SubItemColumnsVisibleByDefault)) columns.Add(c);
			}
			return columns;
		}

		/// <summary>Group headers and items in drawing order, each with its row (unscrolled); the header row comes first.</summary>
		private IEnumerable<KeyValuePair<object, Rectangle>> Rows()
		{
			int y = View == UltraListViewStyle.Details ? RowHeight : 0, width = Math.Max(ClientSize.Width, 1);
			bool groups = ShowGroups && Groups.Count > 0;
			if (groups)
			{
				foreach (UltraListViewGroup group in Groups)
				{
					if (GroupHeadersVisible != DefaultableBoolean.False)
					{
						y += GroupHeaderMargins.Top;
						yield return new KeyValuePair<object, Rectangle>(group, new Rectangle(0, y, width, RowHeight));
						y += RowHeight + GroupHeaderMargins.Bottom;
					}
					foreach (UltraListViewItem item in Items)
					{
						if (item.Group != group) continue;
						yield return new KeyValuePair<object, Rectangle>(item, new Rectangle(0, y, width, RowHeight));
						y += RowHeight;
					}
				}
			}
			foreach (UltraListViewItem item in Items)
			{
				if (groups && item.Group != null && Groups.Contains(item.Group)) continue;
				yield return new KeyValuePair<object, Rectangle>(item, new Rectangle(0, y, width, RowHeight));
				y += RowHeight;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Appearance.DrawBackground(g, ClientRectangle, BackColor);
			List<UltraListViewSubItemColumn> columns = VisibleColumns();
			g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			foreach (KeyValuePair<object, Rectangle> row in Rows())
			{
				UltraListViewGroup group = row.Key as UltraListViewGroup;
				if (group != null)
				{
					using (Font bold = new Font(Font, FontStyle.Bold)) TextRenderer.DrawText(g, group.Text, bold, row.Value, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
					g.DrawLine(SystemPens.ControlDark, row.Value.Left, row.Value.Bottom - 1, row.Value.Right, row.Value.Bottom - 1);
					continue;
				}
				UltraListViewItem item = (UltraListViewItem)row.Key;
				Color fore = item.Enabled ? ForeColor : SystemColors.GrayText;
				Rectangle cell = new Rectangle(row.Value.X + 2, row.Value.Y, MainColumn.Width - 2, row.Value.Height);
				if (CheckBoxes)
				{
					ControlPaint.DrawCheckBox(g, new Rectangle(cell.X, cell.Y + (cell.Height - 13) / 2, 13, 13),
						(item.CheckState == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat | (item.Enabled ? 0 : ButtonState.Inactive));
					cell = new Rectangle(cell.X + 17, cell.Y, cell.Width - 17, cell.Height);
				}
				Image image = item.Appearance.Image as Image;
				if (image != null && ImageSize.Width > 0 && ImageSize.Height > 0)
				{
					g.DrawImage(image, new Rectangle(cell.X, cell.Y + (cell.Height - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height));
					cell = new Rectangle(cell.X + ImageSize.Width + 2, cell.Y, cell.Width - ImageSize.Width - 2, cell.Height);
				}
				TextRenderer.DrawText(g, Convert.ToString(item.Value), Font, cell, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
				int x = row.Value.X + MainColumn.Width;
				foreach (UltraListViewSubItemColumn column in columns)
				{
					object value = item.SubItems[SubItemColumns.IndexOf(column)].Value;
					TextRenderer.DrawText(g, Convert.ToString(value), Font, new Rectangle(x + 2, row.Value.Y, column.Width - 4, row.Value.Height), fore,
						TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
					x += column.Width;
				}
				if (item.IsActive) ControlPaint.DrawFocusRectangle(g, row.Value);
			}
			if (View == UltraListViewStyle.Details)
			{
				g.ResetTransform();
				Rectangle header = new Rectangle(0, 0, ClientSize.Width, RowHeight);
				g.FillRectangle(SystemBrushes.Control, header);
				int x = AutoScrollPosition.X;
				TextRenderer.DrawText(g, MainColumn.Text ?? MainColumn.Key, Font, new Rectangle(x + 2, 0, MainColumn.Width - 4, RowHeight), ForeColor, TextFormatFlags.VerticalCenter);
				x += MainColumn.Width;
				foreach (UltraListViewSubItemColumn column in columns)
				{
					g.DrawLine(SystemPens.ControlDark, x, 2, x, RowHeight - 3);
					TextRenderer.DrawText(g, column.Text ?? column.Key, Font, new Rectangle(x + 2, 0, column.Width - 4, RowHeight), ForeColor, TextFormatFlags.VerticalCenter);
					x += column.Width;
				}
				g.DrawLine(SystemPens.ControlDark, 0, RowHeight - 1, ClientSize.Width, RowHeight - 1);
			}
			base.OnPaint(e);
		}
	}
}
