/*
 * Attaches to an UltraListView so that a mouse press on an enabled item toggles its check state.
 * In mutually exclusive mode, checking one item disables all the others and unchecking it enables
 * them again, and the paint handler reapplies the disabling while exactly one item is checked.
 * When a key column is given, each layout pass stretches that column to fill the width the other
 * columns leave. The AddListItem overloads create items with key, value, tag and optional check
 * and enabled states.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Syrinex.Install.Gui.Handlers
{
    public class ListViewCheckHandler
    {
        private UltraListView _listView;
        private string _keyColumn;

        /// <summary>
        /// An empty key column means no layout handler is attached and column widths are left
        /// alone.
        /// </summary>
        public ListViewCheckHandler(UltraListView listView)
            : this(listView, string.Empty)
        { }

        public ListViewCheckHandler(UltraListView listView, string resizeKeyColumn)
        {
            _listView = listView;
            _keyColumn = resizeKeyColumn;
            // All handlers are attached here and are never detached for the lifetime of the list
            // view.
            _listView.ItemCheckStateChanged += new ItemCheckStateChangedEventHandler(ListView_ItemCheckStateChanged);
            _listView.MouseDown += new MouseEventHandler(ListView_MouseDown);
            _listView.Paint += new PaintEventHandler(_listView_Paint);

            if (!string.IsNullOrEmpty(_keyColumn))
            {
                _listView.Layout += new LayoutEventHandler(ListView_Layout);
            }
        }

        /// <summary>
        /// Defaults to false; it is read on every check change and paint, so setting it after
        /// construction takes effect on the next event.
        /// </summary>
        public bool IsMutuallyExclusiveItemList { get; set; }

        public UltraListViewItem AddListItem(string value, object tag, bool isChecked, bool isEnabled)
        {
            return AddListItem(value, value, tag, isChecked, isEnabled);
        }

        /// <summary>
        /// Sets the check state explicitly; the shorter overloads use the value as the key.
        /// </summary>
        public UltraListViewItem AddListItem(string key, string value, object tag, bool isChecked, bool isEnabled)
        {
            var listItem = new UltraListViewItem();
            listItem.Key = key;
            listItem.Tag = tag;
            listItem.Value = value;
            listItem.CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked;
            listItem.Enabled = isEnabled;

            _listView.Items.Add(listItem);

            return listItem;
        }

        public UltraListViewItem AddListItem(string value, object tag)
        {
            return AddListItem(value, value, tag);
        }

        public UltraListViewItem AddListItem(string key, string value, object tag)
        {
            return AddListItem(key, value, tag, true);
        }

        /// <summary>
        /// Leaves CheckState at the item's default, unlike the overload that takes isChecked.
        /// </summary>
        public UltraListViewItem AddListItem(string key, string value, object tag, bool isEnabled)
        {
            var listItem = new UltraListViewItem();
            listItem.Key = key;
            listItem.Tag = tag;
            listItem.Value = value;
            listItem.Enabled = isEnabled;

            _listView.Items.Add(listItem);

            return listItem;
        }

        /// <summary>
        /// With items A, B and C in exclusive mode, checking B disables A and C, and unchecking B
        /// enables both again; an indeterminate state changes nothing.
        /// </summary>
        private void ListView_ItemCheckStateChanged(object sender, ItemCheckStateChangedEventArgs e)
        {
            if (IsMutuallyExclusiveItemList == true)
            {
                switch (e.Item.CheckState)
                {
                    case CheckState.Checked:
                        foreach (UltraListViewItem item in _listView.Items)
                        {
                            if (item.Index != e.Item.Index)
                            {
                                item.Enabled = false;
                            }
                        }
                        break;

                    case CheckState.Unchecked:
                        foreach (UltraListViewItem item in _listView.Items)
                        {
                            if (item.Index != e.Item.Index)
                            {
                                item.Enabled = true;
                            }
                        }
                        break;

                    default:
                        break;
                }

            }

            // Every check change makes the changed item the active one.
            if (!e.Item.IsActive)
            {
                e.Item.Activate();
            }
        }

        /// <summary>
        /// A press on an enabled item flips it between Checked and Unchecked; presses on disabled
        /// items or empty space do nothing.
        /// </summary>
        private void ListView_MouseDown(object sender, MouseEventArgs e)
        {
            UltraListViewItem item = _listView.ItemFromPoint(e.X, e.Y, true);

            if ((item != null) && (item.Enabled))
            {
                item.CheckState = (item.CheckState == CheckState.Checked) ? CheckState.Unchecked : CheckState.Checked;
            }
        }

        /// <summary>
        /// Gives the key column whatever client width the other columns leave, and locks sorting
        /// and moving of all columns, but only when the key column is found.
        /// </summary>
        private void ListView_Layout(object sender, LayoutEventArgs e)
        {
            int width = _listView.ClientSize.Width;

            UltraListViewColumnBase resizeKeyColumn = null;

            // The key may name the main column, and in that case only the sub-item columns are
            // subtracted.
            if (_listView.MainColumn.Key == _keyColumn)
            {
                resizeKeyColumn = _listView.MainColumn;
            }
            else if (_listView.SubItemColumns.Exists(_keyColumn))
            {
                resizeKeyColumn = _listView.SubItemColumns[_keyColumn];
            }

            if (resizeKeyColumn != null)
            {
                if (resizeKeyColumn != _listView.MainColumn)
                {
                    width -= _listView.MainColumn.Width;
                }

                _listView.MainColumn.AllowSorting = DefaultableBoolean.False;
                _listView.MainColumn.AllowMoving = DefaultableBoolean.False;

                foreach (UltraListViewSubItemColumn column in _listView.SubItemColumns)
                {
                    if (resizeKeyColumn != column)
                    {
                        width -= column.Width;
                    }

                    column.AllowSorting = DefaultableBoolean.False;
                    column.AllowMoving = DefaultableBoolean.False;
                }

                // With a client width of 500, a main column of 150 and another column of 100, the
                // key column is set to 249: one pixel less than the 250 left over.
                resizeKeyColumn.Width = width - 1;
            }
        }

        /// <summary>
        /// Reapplies the disabling on every repaint while exactly one item is checked; with none
        /// checked, nothing is enabled again here.
        /// </summary>
        void _listView_Paint(object sender, PaintEventArgs e)
        {
            if (IsMutuallyExclusiveItemList == true)
            {
                var checkedItems = _listView.CheckedItems;
                if (checkedItems.Count == 1)
                {
                    foreach (UltraListViewItem item in _listView.Items)
                    {
                        if (checkedItems[0].Index != item.Index)
                        {
                            item.Enabled = false;
                        }
                    }
                }
            }
        }

    }
}
