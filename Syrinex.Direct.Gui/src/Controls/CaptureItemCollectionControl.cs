/*
 * Shows a capture item collection as a grid whose columns come from the configuration's display
 * fields, with the selected item's image below and a totals line. Most state changes (items,
 * configuration, colours, filter, read-only, cut and paste) end in FillGrid, which rebuilds every
 * row by hand, restores the selection, recomputes the totals and runs the selection handler once.
 * The _filling flag keeps the grid's own cell and selection events from being read as user input
 * while rows are written. Grid and amount-box edits go through SetUserValue. Actions that change
 * items ask listeners first; paste only asks, and the listener moves the item and then calls
 * PasteCompleted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Gui.Forms;
using Syrinex.Direct.Gui.Properties;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex;

namespace Syrinex.Direct.Gui.Controls
{
	/// <summary>
	/// The items of a run or group: a grid with the columns the configuration names, the selected item's image,
	/// the totals, and a toolbar to filter, insert, remove, override, rescan, cut and paste items. The control
	/// asks its listener through events; a listener that leaves an approval uncancelled lets the action go ahead.
	/// </summary>
	public class CaptureItemCollectionControl : UserControl
	{
		/// <summary>
		/// While this collection is set, the control is subscribed to its ListChanged event.
		/// </summary>
		private CaptureItemCollection _items;
		private CaptureRunControlConfiguration _configuration;
		private GuiConfiguration _guiConfiguration;
		private ItemGridFilter _filter = ItemGridFilter.AllItems;
		private ImageFormat _imageFormat = ImageFormat.Default;
		/// <summary>
		/// The item marked for moving. While it is non-null, paste is enabled and its row is drawn
		/// in grey text.
		/// </summary>
		private CaptureItemBase _cutItem;
		private bool _readOnly;
		/// <summary>
		/// Makes the reject repair button a toggle: the click after PerformRejectRepair closes the
		/// repair.
		/// </summary>
		private bool _rejectRepairActive;
		/// <summary>
		/// True while FillGrid or FillRow write cells. Each method saves and restores the earlier
		/// value, so FillRow running inside FillGrid does not clear it early.
		/// </summary>
		private bool _filling;
		/// <summary>
		/// Applied to new columns in SetColumns and to existing ones by EnableGridSorting.
		/// </summary>
		private bool _sorting;

		protected ToolStrip itemToolStrip;
		private ToolStripComboBox filterComboBox;
		private ToolStripButton insertButton;
		private ToolStripButton removeButton;
		private ToolStripButton overrideButton;
		private ToolStripButton replaceImageButton;
		private ToolStripButton virtualItemButton;
		private ToolStripButton cutButton;
		private ToolStripButton pasteButton;
		private ToolStripButton dupReviewButton;
		private ToolStripButton saveImageButton;
		private ToolStripButton rejectRepairButton;
		private ToolStripButton backImageButton;
		private ToolStripTextBox amountQuickEditBox;
		private ToolStripLabel workTypeLabel;
		private SplitContainer splitContainer;
		private CaptureItemCollectionGridControl gridControl;
		private PictureBox imageBox;
		private Label totalsLabel;

		public event CaptureItemEventHandler UserEdit;
		public event CaptureItemEventHandler SelectedItemChanged;
		public event CaptureItemEventHandler InsertRequested;
		public event CaptureItemEventHandler ReplaceImageRequested;
		public event CaptureItemEventHandler VirtualItemRequested;
		public event CaptureItemEventHandler ItemRemoved;
		public event ItemApprovalEventHandler RemoveItemApproval;
		public event ItemApprovalEventHandler OverrideItemApproval;
		public event ItemApprovalEventHandler SaveImageApproval;
		public event CaptureItemCutPasteEventHandler CutPerformed;
		public event CaptureItemCutPasteEventHandler CutCancelled;
		public event CaptureItemCutPasteEventHandler PasteRequested;
		public event GridSortOrderChangedHandler GridSortOrderChanged;
		public event EventHandler GridUpdateEnabledButtons;
		public event EventHandler GridReadOnlyChanged;
		public event EventHandler FilterChanged;
		public event EventHandler ImageFormatChanged;
		public event EventHandler DupReviewRequested;
		public event EventHandler RejectRepairRequested;
		public event EventHandler RejectRepairClosed;

		public CaptureItemCollectionControl()
		{
			InitializeComponent();
			// The three labels must stay in the order of ItemGridFilter's values, because the
			// index and the filter are cast to each other.
			filterComboBox.Items.AddRange(new object[] { Resources.LabelAllItems, Resources.LabelEditedItems, Resources.LabelFailedItems });
			// This raises SelectedIndexChanged, which sets Filter to AllItems. That equals the
			// default, so the setter returns without filling.
			filterComboBox.SelectedIndex = 0;
			// With no configuration yet, the columns come from
			// CaptureRunControlConfiguration.Default.
			SetColumns();
		}

		#region Properties
		/// <summary>
		/// The items shown; the grid follows the collection's changes.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CaptureItemCollection Items
		{
			get { return _items; }
			set
			{
				// The old collection is unsubscribed first, so its later changes no longer reach
				// this grid.
				if (_items != null) _items.ListChanged -= Items_ListChanged;
				_items = value;
				// A pending cut belongs to the old collection, so it is dropped.
				_cutItem = null;
				if (_items != null) _items.ListChanged += Items_ListChanged;
				FillGrid();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CaptureItemBase SelectedItem
		{
			get { return gridControl.SelectedItem; }
			set { gridControl.SelectedItem = value; }
		}

		/// <summary>
		/// The grid's columns: the configuration's display fields.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CaptureRunControlConfiguration Configuration
		{
			get { return _configuration; }
			set
			{
				_configuration = value;
				// Columns are rebuilt before the rows, because FillRow writes one cell per current
				// column.
				SetColumns();
				FillGrid();
			}
		}

		/// <summary>
		/// The colours of the grid's rows.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GuiConfiguration GuiConfiguration
		{
			get { return _guiConfiguration; }
			set
			{
				_guiConfiguration = value;
				// A null configuration keeps the colours already on the grid.
				if (value == null) return;
				DataGridView grid = gridControl.Grid;
				grid.DefaultCellStyle.BackColor = value.RowColor.Color;
				grid.DefaultCellStyle.ForeColor = value.RowTextColor.Color;
				grid.AlternatingRowsDefaultCellStyle.BackColor = value.AlternateRowColor.Color;
				grid.DefaultCellStyle.SelectionBackColor = value.ActiveRowColor.Color;
				grid.DefaultCellStyle.SelectionForeColor = value.ActiveRowTextColor.Color;
				// The refill reapplies the reject colour, which each row takes from this
				// configuration.
				FillGrid();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DeviceConfiguration DeviceConfiguration { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CaptureItemTypeCollection ItemTypes { get; set; }

		public ItemGridFilter Filter
		{
			get { return _filter; }
			set
			{
				// The guard ends the loop: setting the combo index below raises
				// SelectedIndexChanged, which assigns the same value back and returns here.
				if (_filter == value) return;
				_filter = value;
				filterComboBox.SelectedIndex = (int)value;
				FillGrid();
				if (FilterChanged != null) FilterChanged(this, EventArgs.Empty);
			}
		}

		public ImageFormat ImageFormat
		{
			get { return _imageFormat; }
			set
			{
				if (_imageFormat == value) return;
				_imageFormat = value;
				ShowSelectedImage();
				if (ImageFormatChanged != null) ImageFormatChanged(this, EventArgs.Empty);
			}
		}

		public ImageFormat DefaultImageFormat
		{
			get; set;
		}

		public bool ReadOnly
		{
			get { return _readOnly; }
			set
			{
				if (_readOnly == value) return;
				_readOnly = value;
				// Columns are rebuilt because each column's ReadOnly combines its field's own flag
				// with this one.
				gridControl.Grid.ReadOnly = value;
				SetColumns();
				FillGrid();
				if (GridReadOnlyChanged != null) GridReadOnlyChanged(this, EventArgs.Empty);
			}
		}

		public bool ShowBackImage
		{
			get { return backImageButton.Checked; }
			set { backImageButton.Checked = value; ShowSelectedImage(); }
		}

		/// <summary>
		/// True while the grid is in its capture order: unsorted, or sorted by capture sequence ascending.
		/// </summary>
		public bool GridSortedBySequenceAscending
		{
			get
			{
				DataGridViewColumn column = gridControl.Grid.SortedColumn;
				// No sorted column means the rows are still in collection order.
				return column == null || (column.DataPropertyName == CaptureItemBase.CaptureSequenceFieldName
					&& gridControl.Grid.SortOrder == System.Windows.Forms.SortOrder.Ascending);
			}
		}

		/// <summary>
		/// The grid's top left corner on the screen.
		/// </summary>
		public Point GridLocation
		{
			get { return gridControl.PointToScreen(Point.Empty); }
		}

		public bool EnableGridSorting
		{
			get { return _sorting; }
			set
			{
				_sorting = value;
				foreach (DataGridViewColumn column in gridControl.Grid.Columns)
					column.SortMode = value ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
			}
		}

		public bool CutEnabled
		{
			// Cut needs at least two items to move and is off while a cut is pending.
			get { return cutButton.Enabled && _cutItem == null && _items != null && _items.Count > 1; }
		}

		public bool PasteEnabled
		{
			get { return _cutItem != null; }
		}

		public bool InsertButtonActive
		{
			get { return insertButton.Checked; }
			set { insertButton.Checked = value; }
		}

		public bool ReplaceImageButtonActive
		{
			get { return replaceImageButton.Checked; }
			set { replaceImageButton.Checked = value; }
		}

		public bool CaptureModeActive { get; set; }
		public bool EnableRemovalReason { get; set; }
		public bool AllowZeroAmountOverride { get; set; }
		public bool RightJustifyAmount { get; set; }
		public bool AllowItemControlAutoHide { get; set; }

		public bool ToolbarLabelsVisible
		{
			// Only insertButton is read. The setter changes buttons only, leaving the filter,
			// amount box and label as they are.
			get { return insertButton.DisplayStyle != ToolStripItemDisplayStyle.Image; }
			set
			{
				foreach (ToolStripItem tool in itemToolStrip.Items.OfType<ToolStripButton>())
					tool.DisplayStyle = value ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
			}
		}

		public int ItemFilterDropDownWidth
		{
			get { return filterComboBox.Width; }
			set { filterComboBox.Width = value; }
		}

		public bool ShowItemToolbar { get { return itemToolStrip.Visible; } set { itemToolStrip.Visible = value; } }
		public bool ShowFilterDropDown { get { return filterComboBox.Visible; } set { filterComboBox.Visible = value; } }
		public bool ShowInsertButton { get { return insertButton.Visible; } set { insertButton.Visible = value; } }
		public bool ShowRemoveButton { get { return removeButton.Visible; } set { removeButton.Visible = value; } }
		public bool ShowOverrideButton { get { return overrideButton.Visible; } set { overrideButton.Visible = value; } }
		public bool ShowReplaceImageButton { get { return replaceImageButton.Visible; } set { replaceImageButton.Visible = value; } }
		public bool ShowVirtualItemButton { get { return virtualItemButton.Visible; } set { virtualItemButton.Visible = value; } }
		public bool ShowCutPasteButton { get { return cutButton.Visible; } set { cutButton.Visible = pasteButton.Visible = value; } }
		public bool ShowDupReviewButton { get { return dupReviewButton.Visible; } set { dupReviewButton.Visible = value; } }
		public bool ShowSaveImage { get { return saveImageButton.Visible; } set { saveImageButton.Visible = value; } }
		public bool ShowRejectRepair { get { return rejectRepairButton.Visible; } set { rejectRepairButton.Visible = value; } }
		public bool ShowAmountQuickEditBox { get { return amountQuickEditBox.Visible; } set { amountQuickEditBox.Visible = value; } }

		public bool EnableFilterDropdown { get { return filterComboBox.Enabled; } set { filterComboBox.Enabled = value; } }
		public bool EnableInsertButton { get { return insertButton.Enabled; } set { insertButton.Enabled = value; } }
		public bool EnableRemoveButton { get { return removeButton.Enabled; } set { removeButton.Enabled = value; } }
		public bool EnableOverrideButton { get { return overrideButton.Enabled; } set { overrideButton.Enabled = value; } }
		public bool EnableReplaceImageButton { get { return replaceImageButton.Enabled; } set { replaceImageButton.Enabled = value; } }
		public bool EnableVirtualItemButton { get { return virtualItemButton.Enabled; } set { virtualItemButton.Enabled = value; } }
		/// <summary>
		/// Paste is enabled only if cut is enabled and an item is already cut.
		/// </summary>
		public bool EnableCutPasteButton { get { return cutButton.Enabled; } set { cutButton.Enabled = value; pasteButton.Enabled = value && _cutItem != null; } }
		public bool EnableDupReviewButton { get { return dupReviewButton.Enabled; } set { dupReviewButton.Enabled = value; } }
		public bool EnableSaveImage { get { return saveImageButton.Enabled; } set { saveImageButton.Enabled = value; } }
		public bool EnableFrontImageToolbar { get { return backImageButton.Enabled; } set { backImageButton.Enabled = value; } }
		#endregion

		#region Methods
		/// <summary>
		/// Shows the run's work type on the toolbar.
		/// </summary>
		public void DisplayCurrentRunWorkType(string workTypeName)
		{
			workTypeLabel.Text = workTypeName;
		}

		/// <summary>
		/// Starts the reject repair: only the failed items are shown until it is closed.
		/// </summary>
		public void PerformRejectRepair()
		{
			// The filter switch refills the grid with failed items only. If the filter is already
			// FailedItems, no refill happens.
			_rejectRepairActive = true;
			rejectRepairButton.Checked = true;
			Filter = ItemGridFilter.FailedItems;
		}

		public void UpdateRejectCount(int count)
		{
			// The resource format receives the count as argument 0.
			rejectRepairButton.Text = string.Format(Resources.LabelRejectRepair, count);
		}

		/// <summary>
		/// Called when the manager has moved the cut item: the grid shows the new order with the moved item selected.
		/// </summary>
		public void PasteCompleted(object sender, CaptureItemCutPasteEventArgs e)
		{
			this.InvokeIfRequired(() =>
			{
				// The cut is cleared before the refill, so the moved row loses its grey text; the
				// selection is set after the rows exist.
				_cutItem = null;
				pasteButton.Enabled = false;
				FillGrid();
				SelectedItem = e.CutItem;
			});
		}

		/// <summary>
		/// True while a grid cell is being edited.
		/// </summary>
		public bool IsInEditMode()
		{
			return gridControl.Grid.IsCurrentCellInEditMode;
		}

		private void SetColumns()
		{
			DataGridView grid = gridControl.Grid;
			grid.Columns.Clear();
			// Only CaptureGridColumn entries become columns, named and bound by their DataField.
			foreach (CaptureGridColumn field in (_configuration ?? CaptureRunControlConfiguration.Default).DisplayFields.OfType<CaptureGridColumn>())
			{
				var column = new DataGridViewTextBoxColumn
				{
					Name = field.DataField,
					DataPropertyName = field.DataField,
					HeaderText = field.DisplayText,
					ReadOnly = field.ReadOnly || _readOnly,
					SortMode = _sorting ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable
				};
				// RightJustifyAmount is read only here, so a later change shows only after the
				// columns are rebuilt.
				if (RightJustifyAmount && field.DataField == CaptureItemBase.FormattedAmountFieldName)
					column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
				grid.Columns.Add(column);
			}
		}

		private bool Shows(CaptureItemBase item)
		{
			switch (_filter)
			{
				// EditedItems passes an item if either edit flag is set. FailedItems passes
				// rejects. Any other filter passes everything.
				case ItemGridFilter.EditedItems: return item.UserEdited || item.UserEditedAmount;
				case ItemGridFilter.FailedItems: return item.IsReject;
				default: return true;
			}
		}

		/// <summary>
		/// Fills the grid with the items the filter lets through, keeps the selection, and updates the totals.
		/// </summary>
		private void FillGrid()
		{
			DataGridView grid = gridControl.Grid;
			// The selection is read before Rows.Clear, which drops it.
			CaptureItemBase selected = SelectedItem;
			bool filling = _filling;
			_filling = true;
			grid.Rows.Clear();
			if (_items != null)
			{
				foreach (CaptureItemBase item in _items)
				{
					if (!Shows(item)) continue;
					// Rows.Add() returns the new row's index.
					DataGridViewRow row = grid.Rows[grid.Rows.Add()];
					// Tag is the only link from a row to its item. RefreshItem and the edit
					// handlers find items through it.
					row.Tag = item;
					FillRow(row);
				}
			}
			_filling = filling;
			if (selected != null) SelectedItem = selected;
			UpdateTotals();
			// Called directly once _filling is restored, so the image, amount box and listeners
			// update once for each refill. A nested FillGrid still has _filling set, so this call
			// returns early.
			OnSelectionChanged(grid, EventArgs.Empty);
		}

		private void FillRow(DataGridViewRow row)
		{
			var item = (CaptureItemBase)row.Tag;
			bool filling = _filling;
			_filling = true;
			// Values are read by property name. A column with no matching property gets a null
			// cell, and the rest are stored as text, so edits come back as strings.
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
			foreach (DataGridViewColumn column in gridControl.Grid.Columns)
			{
				PropertyDescriptor property = properties[column.DataPropertyName];
				row.Cells[column.Index].Value = property == null ? null : Convert.ToString(property.GetValue(item));
			}
			// Reject rows get the reject colour only when a GuiConfiguration is set.
			if (_guiConfiguration != null && item.IsReject)
				row.DefaultCellStyle.BackColor = _guiConfiguration.RejectCellColor.Color;
			// Color.Empty lets rows other than the cut one fall back to the grid's own text
			// colours.
			row.DefaultCellStyle.ForeColor = item == _cutItem ? SystemColors.GrayText : Color.Empty;
			_filling = filling;
		}

		private void UpdateTotals()
		{
			// Every item is counted, not only the filtered rows, and anything that is not Credit
			// counts as a debit. Debits of 5.00 and 1.00 with a credit of 2.50 give count 3, two
			// debits totalling 6.00 and one credit of 2.50.
			int count = 0, debits = 0, credits = 0;
			var debitTotal = new Currency(0.0, CaptureItemBase.DefaultPrecision);
			var creditTotal = new Currency(0.0, CaptureItemBase.DefaultPrecision);
			if (_items != null)
			{
				foreach (CaptureItemBase item in _items)
				{
					count++;
					if (item.AmountType == AmountType.Credit) { credits++; creditTotal += item.Amount; }
					else { debits++; debitTotal += item.Amount; }
				}
			}
			totalsLabel.Text = string.Format(Resources.LabelTotals, count, debits, debitTotal.ToString(), credits, creditTotal.ToString());
		}

		/// <summary>
		/// Shows the selected item's front or back image in the kind the image format asks for, or the other kind
		/// when the item lacks it.
		/// </summary>
		private void ShowSelectedImage()
		{
			CaptureItemBase item = SelectedItem;
			Image image = null;
			if (item != null)
			{
				// Bitonal and Traditional ask for the bitonal image; every other format asks for
				// grayscale.
				bool bitonal = _imageFormat == ImageFormat.Bitonal || _imageFormat == ImageFormat.Traditional;
				ImageType gray = ShowBackImage ? ImageType.BackGrayscale : ImageType.FrontGrayscale;
				ImageType bw = ShowBackImage ? ImageType.BackBitonal : ImageType.FrontBitonal;
				// Falls back to the other kind: with the back shown and no back bitonal image, the
				// back grayscale one is used.
				image = item.GetImage(bitonal ? bw : gray) ?? item.GetImage(bitonal ? gray : bw);
			}
			Image old = imageBox.Image;
			imageBox.Image = image;
			// The old image is disposed only after it is replaced, so the box never shows a
			// disposed image. The control therefore takes ownership of each image GetImage
			// returns.
			if (old != null) old.Dispose();
			// The image panel collapses when there is nothing to show, but only if auto-hide is
			// allowed.
			if (AllowItemControlAutoHide) splitContainer.Panel2Collapsed = image == null;
		}

		private void SetUserValue(CaptureItemBase item, string propertyName, object value)
		{
			PropertyDescriptor property = TypeDescriptor.GetProperties(item)[propertyName];
			// The old value is kept for the UserEdit event.
			object old = property.GetValue(item);
			// Strings go through the property's TypeConverter unless the property is itself a
			// string, and a failed conversion throws out of this method.
			property.SetValue(item, value is string && property.PropertyType != typeof(string)
				? property.Converter.ConvertFromString((string)value) : value);
			item.UserEdited = true;
			// An amount edit sets both UserEdited and UserEditedAmount.
			if (propertyName == CaptureItemBase.FormattedAmountFieldName || propertyName == CaptureItemBase.AmountFieldName)
				item.UserEditedAmount = true;
			// The new value is read back after the set, so the event carries the value as the item
			// stored it.
			if (UserEdit != null) UserEdit(this, new CaptureItemEventArgs(item, propertyName, old, property.GetValue(item)));
			RefreshItem(item);
		}

		private void RefreshItem(CaptureItemBase item)
		{
			// An item hidden by the filter has no row; only the totals change.
			foreach (DataGridViewRow row in gridControl.Grid.Rows)
				if (row.Tag == item) FillRow(row);
			UpdateTotals();
		}

		private void RaiseItemEvent(CaptureItemEventHandler handler)
		{
			if (handler != null) handler(this, new CaptureItemEventArgs(SelectedItem));
		}

		private bool Approved(ItemApprovalEventHandler handler, CaptureItemBase item)
		{
			var args = new ItemApprovalEventArgs(item);
			// With no listener the action is approved. Any handler that sets Cancelled stops it.
			if (handler != null) handler(this, args);
			return !args.Cancelled;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// A changed item refreshes its row; items added, removed or moved fill the grid again.
		/// </summary>
		private void Items_ListChanged(object sender, ListChangedEventArgs e)
		{
			Action update = () =>
			{
				// A change to one item at a valid index refreshes that row. Adds, deletes, moves,
				// resets and out-of-range indexes refill the whole grid.
				if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < _items.Count)
					RefreshItem(_items[e.NewIndex]);
				else
					FillGrid();
			};
			// Without a window handle there is no control to invoke on, so the update runs
			// directly.
			if (IsHandleCreated) this.InvokeIfRequired(update);
			else update();
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			// Skips the CurrentCellChanged events raised while rows are written.
			if (_filling) return;
			ShowSelectedImage();
			CaptureItemBase item = SelectedItem;
			amountQuickEditBox.Text = item == null ? string.Empty : item.FormattedAmount;
			if (SelectedItemChanged != null) SelectedItemChanged(this, new CaptureItemEventArgs(item));
			if (GridUpdateEnabledButtons != null) GridUpdateEnabledButtons(this, EventArgs.Empty);
		}

		private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// A row index of -1 is the header, and values written by FillRow are skipped through
			// _filling.
			if (_filling || e.RowIndex < 0) return;
			DataGridViewRow row = gridControl.Grid.Rows[e.RowIndex];
			SetUserValue((CaptureItemBase)row.Tag, gridControl.Grid.Columns[e.ColumnIndex].DataPropertyName, row.Cells[e.ColumnIndex].Value);
		}

		private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// Bad cell values are dropped without an exception.
			e.ThrowException = false;
		}

		private void grid_Sorted(object sender, EventArgs e)
		{
			DataGridView grid = gridControl.Grid;
			// Passes the sorted column's property name and whether the sort is ascending.
			if (GridSortOrderChanged != null)
				GridSortOrderChanged(this, new GridSortOrderChangedEventArgs(grid.SortedColumn.DataPropertyName, grid.SortOrder == System.Windows.Forms.SortOrder.Ascending));
		}

		private void amountQuickEditBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Acts only on Enter, with an item selected and the control not read-only.
			if (e.KeyCode != Keys.Enter || SelectedItem == null || _readOnly) return;
			SetUserValue(SelectedItem, CaptureItemBase.FormattedAmountFieldName, amountQuickEditBox.Text);
			// The key is suppressed so Enter goes no further than the box.
			e.SuppressKeyPress = true;
		}

		private void filterComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			Filter = (ItemGridFilter)filterComboBox.SelectedIndex;
		}

		private void insertButton_Click(object sender, EventArgs e)
		{
			RaiseItemEvent(InsertRequested);
		}

		private void replaceImageButton_Click(object sender, EventArgs e)
		{
			RaiseItemEvent(ReplaceImageRequested);
		}

		private void virtualItemButton_Click(object sender, EventArgs e)
		{
			RaiseItemEvent(VirtualItemRequested);
		}

		/// <summary>
		/// Removes the selected item once its removal is approved; where a reason is asked for, an empty one or a
		/// cancel keeps the item, and the reason goes into the item's audit data.
		/// </summary>
		private void removeButton_Click(object sender, EventArgs e)
		{
			CaptureItemBase item = SelectedItem;
			if (item == null) return;
			string reason = null;
			if (EnableRemovalReason)
			{
				reason = InputBox.Show(Resources.TitleRemoveItem, Resources.LabelRemovalReason);
				// When a reason is required, an empty reason or a cancelled box keeps the item.
				if (string.IsNullOrEmpty(reason)) return;
			}
			// Approval is asked only after a reason has been given.
			if (!Approved(RemoveItemApproval, item)) return;
			if (reason != null)
				item.AuditData.Add(new ItemFieldAudit { FieldName = Resources.LabelRemovalReason, CurrentValue = reason, UserName = Environment.UserName });
			// Removal raises ListChanged, which refills the grid through Items_ListChanged;
			// ItemRemoved follows.
			_items.Remove(item);
			if (ItemRemoved != null) ItemRemoved(this, new CaptureItemEventArgs(item));
		}

		/// <summary>
		/// Overrides the analysis of the selected failed item once approved; a zero amount is overridden only where allowed.
		/// </summary>
		private void overrideButton_Click(object sender, EventArgs e)
		{
			// Only physical items can be overridden; other item kinds are ignored.
			var item = SelectedItem as PhysicalItem;
			if (item == null || (!AllowZeroAmountOverride && item.Amount.Value == 0)) return;
			if (!Approved(OverrideItemApproval, item)) return;
			AnalysisStatus old = item.Analysis.Status;
			item.Analysis.Status = AnalysisStatus.Override;
			// The status change is reported as a user edit under the status field name.
			if (UserEdit != null) UserEdit(this, new CaptureItemEventArgs(item, CaptureItemBase.StatusFieldName, old, item.Analysis.Status));
			// A full refill, because the new status can move the item out of the failed filter.
			FillGrid();
		}

		private void cutButton_Click(object sender, EventArgs e)
		{
			CaptureItemBase item = SelectedItem;
			// Pressing cut while a cut is pending cancels it, whatever is selected.
			bool cancel = _cutItem != null;
			_cutItem = cancel ? null : item;
			// With no selection and no pending cut there is nothing to do.
			if (item == null && !cancel) return;
			pasteButton.Enabled = _cutItem != null;
			CaptureItemCutPasteEventHandler handler = cancel ? CutCancelled : CutPerformed;
			// The refill draws the newly cut row in grey, or restores it on cancel.
			FillGrid();
			if (handler != null)
				handler(this, new CaptureItemCutPasteEventArgs(cancel ? CaptureItemCutPasteEventType.CutCancelled : CaptureItemCutPasteEventType.CutPerformed, item, null, _items));
		}

		private void pasteButton_Click(object sender, EventArgs e)
		{
			// Only asks for the move. The listener moves the cut item before the selected one and
			// then calls PasteCompleted.
			if (_cutItem == null || PasteRequested == null) return;
			PasteRequested(this, new CaptureItemCutPasteEventArgs(CaptureItemCutPasteEventType.PasteRequested, _cutItem, SelectedItem, _items));
		}

		private void dupReviewButton_Click(object sender, EventArgs e)
		{
			if (DupReviewRequested != null) DupReviewRequested(this, EventArgs.Empty);
		}

		private void saveImageButton_Click(object sender, EventArgs e)
		{
			// Needs an image shown and the selected item's approval.
			if (imageBox.Image == null || !Approved(SaveImageApproval, SelectedItem)) return;
			// The file is named after the item's Id. The saved image is the one displayed, which
			// may be the fallback kind.
			using (var dialog = new SaveFileDialog { Filter = "PNG|*.png", FileName = SelectedItem.Id + ".png" })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
					imageBox.Image.Save(dialog.FileName, System.Drawing.Imaging.ImageFormat.Png);
			}
		}

		private void rejectRepairButton_Click(object sender, EventArgs e)
		{
			// Opening only raises RejectRepairRequested; the repair state is set by
			// PerformRejectRepair.
			if (!_rejectRepairActive)
			{
				if (RejectRepairRequested != null) RejectRepairRequested(this, EventArgs.Empty);
				return;
			}
			// Closing clears the state, shows all items again, then tells listeners.
			_rejectRepairActive = false;
			rejectRepairButton.Checked = false;
			Filter = ItemGridFilter.AllItems;
			if (RejectRepairClosed != null) RejectRepairClosed(this, EventArgs.Empty);
		}

		private void backImageButton_Click(object sender, EventArgs e)
		{
			// CheckOnClick toggles Checked before Click is raised, so ShowBackImage already holds
			// the new side.
			ShowSelectedImage();
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Links the grid's CurrentCellChanged to OnSelectionChanged, so moving the current cell
		/// counts as a change of selection. Paste starts disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.itemToolStrip = new System.Windows.Forms.ToolStrip();
			this.filterComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.insertButton = new System.Windows.Forms.ToolStripButton();
			this.removeButton = new System.Windows.Forms.ToolStripButton();
			this.overrideButton = new System.Windows.Forms.ToolStripButton();
			this.replaceImageButton = new System.Windows.Forms.ToolStripButton();
			this.virtualItemButton = new System.Windows.Forms.ToolStripButton();
			this.cutButton = new System.Windows.Forms.ToolStripButton();
			this.pasteButton = new System.Windows.Forms.ToolStripButton();
			this.dupReviewButton = new System.Windows.Forms.ToolStripButton();
			this.saveImageButton = new System.Windows.Forms.ToolStripButton();
			this.rejectRepairButton = new System.Windows.Forms.ToolStripButton();
			this.backImageButton = new System.Windows.Forms.ToolStripButton();
			this.amountQuickEditBox = new System.Windows.Forms.ToolStripTextBox();
			this.workTypeLabel = new System.Windows.Forms.ToolStripLabel();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.gridControl = new Syrinex.Direct.Gui.Controls.CaptureItemCollectionGridControl();
			this.imageBox = new System.Windows.Forms.PictureBox();
			this.totalsLabel = new System.Windows.Forms.Label();
			this.itemToolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imageBox)).BeginInit();
			this.SuspendLayout();
			// 
			// itemToolStrip
			// 
			this.itemToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.filterComboBox, this.insertButton, this.removeButton, this.overrideButton, this.replaceImageButton,
			this.virtualItemButton, this.cutButton, this.pasteButton, this.dupReviewButton, this.saveImageButton,
			this.rejectRepairButton, this.backImageButton, this.amountQuickEditBox, this.workTypeLabel});
			this.itemToolStrip.Name = "itemToolStrip";
			this.itemToolStrip.TabIndex = 0;
			// 
			// filterComboBox
			// 
			this.filterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.filterComboBox.Name = "filterComboBox";
			this.filterComboBox.Size = new System.Drawing.Size(110, 25);
			this.filterComboBox.SelectedIndexChanged += new System.EventHandler(this.filterComboBox_SelectedIndexChanged);
			// 
			// tool buttons
			// 
			this.insertButton.Image = global::Syrinex.Direct.Gui.Properties.Resources.ItemTool;
			this.insertButton.Name = "insertButton";
			this.insertButton.Text = "Insert";
			this.insertButton.Click += new System.EventHandler(this.insertButton_Click);
			this.removeButton.Image = global::Syrinex.Direct.Gui.Properties.Resources.ItemTool;
			this.removeButton.Name = "removeButton";
			this.removeButton.Text = "Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			this.overrideButton.Image = global::Syrinex.Direct.Gui.Properties.Resources.ItemTool;
			this.overrideButton.Name = "overrideButton";
			this.overrideButton.Text = "Override";
			this.overrideButton.Click += new System.EventHandler(this.overrideButton_Click);
			this.replaceImageButton.Image = global::Syrinex.Direct.Gui.Properties.Resources.ItemTool;
			this.replaceImageButton.Name = "replaceImageButton";
			this.replaceImageButton.Text = "Rescan";
			this.replaceImageButton.Click += new System.EventHandler(this.replaceImageButton_Click);
			this.virtualItemButton.Image = global::Syrinex.Direct.Gui.Properties.Resources.ItemTool;
			this.virtualItemButton.Name = "virtualItemButton";
			this.virtualItemButton.Text = "Virtual item";
			this.virtualItemButton.Click += new System.EventHandler(this.virtualItemButton_Click);
			this.cutButton.Image = global::Syrinex.Direct.Gui.Properties.Resources.ItemTool;
			this.cutButton.Name = "cutButton";
			this.cutButton.Text = "Cut";
			this.cutButton.Click += new System.EventHandler(this.cutButton_Click);
			this.pasteButton.Enabled = false;
			this.pasteButton.Image = global::Syrinex.Direct.Gui.Properties.Resources.ItemTool;
			this.pasteButton.Name = "pasteButton";
			this.pasteButton.Text = "Paste";
			this.pasteButton.Click += new System.EventHandler(this.pasteButton_Click);
			this.dupReviewButton.Image = global::Syrinex.Direct.Gui.Properties.Resources.ItemTool;
			this.dupReviewButton.Name = "dupReviewButton";
			this.dupReviewButton.Text = "Duplicates";
			this.dupReviewButton.Click += new System.EventHandler(this.dupReviewButton_Click);
			this.saveImageButton.Image = global::Syrinex.Direct.Gui.Properties.Resources.ItemTool;
			this.saveImageButton.Name = "saveImageButton";
			this.saveImageButton.Text = "Save image";
			this.saveImageButton.Click += new System.EventHandler(this.saveImageButton_Click);
			this.rejectRepairButton.Image = global::Syrinex.Direct.Gui.Properties.Resources.ItemTool;
			this.rejectRepairButton.Name = "rejectRepairButton";
			this.rejectRepairButton.Text = "Reject repair";
			this.rejectRepairButton.Click += new System.EventHandler(this.rejectRepairButton_Click);
			this.backImageButton.CheckOnClick = true;
			this.backImageButton.Image = global::Syrinex.Direct.Gui.Properties.Resources.ItemTool;
			this.backImageButton.Name = "backImageButton";
			this.backImageButton.Text = "Back";
			this.backImageButton.Click += new System.EventHandler(this.backImageButton_Click);
			// 
			// amountQuickEditBox
			// 
			this.amountQuickEditBox.Name = "amountQuickEditBox";
			this.amountQuickEditBox.Visible = false;
			this.amountQuickEditBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.amountQuickEditBox_KeyDown);
			// 
			// workTypeLabel
			// 
			this.workTypeLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.workTypeLabel.Name = "workTypeLabel";
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer.Panel1.Controls.Add(this.gridControl);
			this.splitContainer.Panel2.Controls.Add(this.imageBox);
			this.splitContainer.Size = new System.Drawing.Size(600, 380);
			this.splitContainer.SplitterDistance = 200;
			this.splitContainer.TabIndex = 1;
			// 
			// gridControl
			// 
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl.Name = "gridControl";
			this.gridControl.TabIndex = 0;
			this.gridControl.Grid.CurrentCellChanged += new System.EventHandler(this.OnSelectionChanged);
			this.gridControl.Grid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellValueChanged);
			this.gridControl.Grid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grid_DataError);
			this.gridControl.Grid.Sorted += new System.EventHandler(this.grid_Sorted);
			// 
			// imageBox
			// 
			this.imageBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imageBox.Name = "imageBox";
			this.imageBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.imageBox.TabStop = false;
			// 
			// totalsLabel
			// 
			this.totalsLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.totalsLabel.Name = "totalsLabel";
			this.totalsLabel.Size = new System.Drawing.Size(600, 20);
			this.totalsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CaptureItemCollectionControl
			// 
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.totalsLabel);
			this.Controls.Add(this.itemToolStrip);
			this.Name = "CaptureItemCollectionControl";
			this.Size = new System.Drawing.Size(600, 425);
			this.itemToolStrip.ResumeLayout(false);
			this.itemToolStrip.PerformLayout();
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imageBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
