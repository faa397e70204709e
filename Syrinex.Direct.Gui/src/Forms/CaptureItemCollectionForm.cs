/*
 * Hosts one item grid control in a dialog and passes most of its settings straight through to that
 * control. The grid is built by the virtual CreateItemsControl during construction, so a derived
 * form can swap in its own control type. The View menu's three entries share one click handler
 * that sets the grid's filter and then re-checks the menu through UpdateFilterTool. The same sync
 * runs when the form is first shown, just before Loaded is raised. The device panel stays hidden
 * until ActivateDevicePanel fills it and stores the action that its link runs.
 */
using System;
using System.Windows.Forms;
using Syrinex.Direct.Collections;
using Syrinex.Direct.Configuration;
using Syrinex.Direct.Gui.Controls;
using Syrinex.Direct.Gui.Properties;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.Gui.Forms
{
	/// <summary>
	/// A dialog with the items of a run or group, a View menu with the grid's filters, the engine status, a
	/// device panel for a failed scanner, and OK and Cancel.
	/// </summary>
	public class CaptureItemCollectionForm : FormWithDisplayProperties, IEngineConnectionViewer
	{
		/// <summary>
		/// Stays null until ActivateDevicePanel runs; a link click before then does nothing.
		/// </summary>
		private Action _repairDevice;

		protected MenuStrip formMenu;
		private ToolStripMenuItem viewMenuItem;
		private ToolStripMenuItem allItemsMenuItem;
		private ToolStripMenuItem editedItemsMenuItem;
		private ToolStripMenuItem failedItemsMenuItem;
		/// <summary>
		/// Its runtime type is whatever CreateItemsControl returned, so casting it to a derived
		/// control type only works in forms that override that method.
		/// </summary>
		private CaptureItemCollectionControl itemsControl;
		private Panel devicePanel;
		private LinkLabel deviceLinkLabel;
		private Label deviceDetailsLabel;
		private FlowLayoutPanel buttonPanel;
		private Button okButton;
		private Button cancelButton;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel engineStatusLabel;

		/// <summary>
		/// Raised once the form is shown.
		/// </summary>
		public event EventHandler Loaded;

		public CaptureItemCollectionForm()
		{
			// This calls the virtual CreateItemsControl, so a derived override runs before the
			// derived constructor body and must not rely on that class's fields.
			InitializeComponent();
		}

		/// <summary>
		/// Forwarded from the item control: the user pasted the cut item.
		/// </summary>
		public event CaptureItemCutPasteEventHandler PasteRequested
		{
			// Handlers are attached to the grid control itself, so the control is the sender they
			// receive.
			add { itemsControl.PasteRequested += value; }
			remove { itemsControl.PasteRequested -= value; }
		}

		public CaptureItemCollectionControl ItemsControl
		{
			get { return itemsControl; }
		}

		public CaptureItemCollection Items { get { return itemsControl.Items; } set { itemsControl.Items = value; } }
		public CaptureItemTypeCollection ItemTypes { get { return itemsControl.ItemTypes; } set { itemsControl.ItemTypes = value; } }
		public CaptureRunControlConfiguration Configuration { get { return itemsControl.Configuration; } set { itemsControl.Configuration = value; } }
		public GuiConfiguration GuiConfiguration { get { return itemsControl.GuiConfiguration; } set { itemsControl.GuiConfiguration = value; } }
		public ImageFormat ImageFormat { get { return itemsControl.ImageFormat; } set { itemsControl.ImageFormat = value; } }
		public bool RightJustifyAmount { get { return itemsControl.RightJustifyAmount; } set { itemsControl.RightJustifyAmount = value; } }
		public bool ShowFilterDropDown { get { return itemsControl.ShowFilterDropDown; } set { itemsControl.ShowFilterDropDown = value; } }
		public bool ShowInsertButton { get { return itemsControl.ShowInsertButton; } set { itemsControl.ShowInsertButton = value; } }
		public bool ShowRemoveButton { get { return itemsControl.ShowRemoveButton; } set { itemsControl.ShowRemoveButton = value; } }
		public bool ShowOverrideButton { get { return itemsControl.ShowOverrideButton; } set { itemsControl.ShowOverrideButton = value; } }
		/// <summary>
		/// This maps to the control's ShowReplaceImageButton; likewise ShowImageFormatToolbar maps
		/// to EnableFrontImageToolbar.
		/// </summary>
		public bool ShowRescanButton { get { return itemsControl.ShowReplaceImageButton; } set { itemsControl.ShowReplaceImageButton = value; } }
		public bool ShowVirtualItemButton { get { return itemsControl.ShowVirtualItemButton; } set { itemsControl.ShowVirtualItemButton = value; } }
		public bool ShowCutPasteButton { get { return itemsControl.ShowCutPasteButton; } set { itemsControl.ShowCutPasteButton = value; } }
		public bool ShowSaveImage { get { return itemsControl.ShowSaveImage; } set { itemsControl.ShowSaveImage = value; } }
		public bool ShowAmountQuickEditBox { get { return itemsControl.ShowAmountQuickEditBox; } set { itemsControl.ShowAmountQuickEditBox = value; } }
		public bool ShowImageFormatToolbar { get { return itemsControl.EnableFrontImageToolbar; } set { itemsControl.EnableFrontImageToolbar = value; } }

		/// <summary>
		/// Read-only forms show the items without editing and only a Close button.
		/// </summary>
		public bool ReadOnly
		{
			get { return itemsControl.ReadOnly; }
			set
			{
				// The getter reads only the control, so the button state reflects the last value
				// set through this property.
				itemsControl.ReadOnly = value;
				okButton.Visible = !value;
				// Cancel still returns DialogResult.Cancel; only its label changes to Close.
				cancelButton.Text = value ? Resources.LabelClose : Resources.LabelCancel;
			}
		}

		public bool ShowFormMenu { get { return formMenu.Visible; } set { formMenu.Visible = value; } }
		/// <summary>
		/// Both properties work on the same menu visibility, so setting either one changes what the
		/// other returns.
		/// </summary>
		public bool HideFormMenu { get { return !formMenu.Visible; } set { formMenu.Visible = !value; } }

		/// <summary>
		/// True puts the item toolbar where the form menu would be.
		/// </summary>
		public bool SetToolbarAsMainMenu
		{
			get { return itemsControl.ShowItemToolbar && !formMenu.Visible; }
			// Either value turns the item toolbar on; false only brings the menu back. The getter
			// is true only while the toolbar is shown and the menu is hidden.
			set { itemsControl.ShowItemToolbar = true; formMenu.Visible = !value; }
		}

		public bool IsInEditMode()
		{
			return itemsControl.IsInEditMode();
		}

		public void PasteCompleted(object sender, CaptureItemCutPasteEventArgs e)
		{
			itemsControl.PasteCompleted(sender, e);
		}

		public void AlignFormButtonsLeft() { buttonPanel.FlowDirection = FlowDirection.LeftToRight; buttonPanel.Padding = new Padding(0); }
		public void AlignFormButtonsRight() { buttonPanel.FlowDirection = FlowDirection.RightToLeft; buttonPanel.Padding = new Padding(0); }

		public void AlignFormButtonsCenter()
		{
			buttonPanel.FlowDirection = FlowDirection.LeftToRight;
			// The padding is computed from the panel's width at the time of the call and clamped
			// at zero. With width 640 and two 75-pixel buttons: (640 - 75 - 75 - 12) / 2 = 239.
			buttonPanel.Padding = new Padding(Math.Max(0, (buttonPanel.Width - okButton.Width - cancelButton.Width - 12) / 2), 0, 0, 0);
		}

		/// <summary>
		/// Checks the View menu's filter that the grid uses.
		/// </summary>
		public void UpdateFilterTool()
		{
			// If the filter holds a value other than these three, no entry is checked.
			allItemsMenuItem.Checked = itemsControl.Filter == ItemGridFilter.AllItems;
			editedItemsMenuItem.Checked = itemsControl.Filter == ItemGridFilter.EditedItems;
			failedItemsMenuItem.Checked = itemsControl.Filter == ItemGridFilter.FailedItems;
		}

		/// <summary>
		/// While reject repair runs the dialog cannot be closed with OK.
		/// </summary>
		public void UpdateGUIForRejectRepairStatus(bool active)
		{
			// Goes through InvokeIfRequired, as SetEngineStatus does; ActivateDevicePanel and the
			// filter methods set controls directly, so they must be called on the UI thread.
			this.InvokeIfRequired(() => okButton.Enabled = !active);
		}

		/// <summary>
		/// Shows the device panel with the scanner's details; its link runs the repair.
		/// </summary>
		public void ActivateDevicePanel(string message, string details, Action repair)
		{
			// This replaces any earlier repair action. Nothing in this form hides the panel again
			// once it is shown.
			_repairDevice = repair;
			deviceLinkLabel.Text = message;
			deviceDetailsLabel.Text = details;
			devicePanel.Visible = true;
		}

		public void SetEngineStatus(bool connectionAvailable)
		{
			this.InvokeIfRequired(() => engineStatusLabel.Text = connectionAvailable ? Resources.LabelEngineAvailable : Resources.LabelEngineUnavailable);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// The filter may have been set before the form was shown, so the menu is synced here.
			UpdateFilterTool();
			// Raised after the base handler, so subscribers see the form already on screen with
			// the menu in sync.
			if (Loaded != null) Loaded(this, e);
		}

		private void filterMenuItem_Click(object sender, EventArgs e)
		{
			// The filter is chosen by which menu item sent the click; any sender other than the
			// failed or edited item gives AllItems.
			itemsControl.Filter = sender == failedItemsMenuItem ? ItemGridFilter.FailedItems
				: sender == editedItemsMenuItem ? ItemGridFilter.EditedItems : ItemGridFilter.AllItems;
			UpdateFilterTool();
		}

		private void deviceLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (_repairDevice != null) _repairDevice();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Docking runs from the last-added control to the first, so formMenu claims the top, then
		/// statusStrip, buttonPanel and devicePanel stack up from the bottom, and itemsControl
		/// fills what is left.
		/// </summary>
		private void InitializeComponent()
		{
			this.formMenu = new System.Windows.Forms.MenuStrip();
			this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.allItemsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editedItemsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.failedItemsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.itemsControl = this.CreateItemsControl();
			this.devicePanel = new System.Windows.Forms.Panel();
			this.deviceLinkLabel = new System.Windows.Forms.LinkLabel();
			this.deviceDetailsLabel = new System.Windows.Forms.Label();
			this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.engineStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.formMenu.SuspendLayout();
			this.devicePanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// formMenu
			// 
			this.formMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.viewMenuItem });
			this.formMenu.Name = "formMenu";
			this.formMenu.TabIndex = 0;
			// 
			// viewMenuItem
			// 
			this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.allItemsMenuItem, this.editedItemsMenuItem, this.failedItemsMenuItem});
			this.viewMenuItem.Name = "viewMenuItem";
			this.viewMenuItem.Text = "&View";
			this.allItemsMenuItem.Name = "allItemsMenuItem";
			this.allItemsMenuItem.Text = "&All items";
			this.allItemsMenuItem.Click += new System.EventHandler(this.filterMenuItem_Click);
			this.editedItemsMenuItem.Name = "editedItemsMenuItem";
			this.editedItemsMenuItem.Text = "&Edited items";
			this.editedItemsMenuItem.Click += new System.EventHandler(this.filterMenuItem_Click);
			this.failedItemsMenuItem.Name = "failedItemsMenuItem";
			this.failedItemsMenuItem.Text = "&Failed items";
			this.failedItemsMenuItem.Click += new System.EventHandler(this.filterMenuItem_Click);
			// 
			// itemsControl
			// 
			this.itemsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.itemsControl.Name = "itemsControl";
			this.itemsControl.TabIndex = 1;
			// 
			// devicePanel
			// 
			this.devicePanel.Controls.Add(this.deviceDetailsLabel);
			this.devicePanel.Controls.Add(this.deviceLinkLabel);
			this.devicePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.devicePanel.Name = "devicePanel";
			this.devicePanel.Size = new System.Drawing.Size(640, 80);
			this.devicePanel.Visible = false;
			this.deviceLinkLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.deviceLinkLabel.Name = "deviceLinkLabel";
			this.deviceLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.deviceLinkLabel_LinkClicked);
			this.deviceDetailsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.deviceDetailsLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 8F);
			this.deviceDetailsLabel.Name = "deviceDetailsLabel";
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(640, 32);
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.engineStatusLabel });
			this.statusStrip.Name = "statusStrip";
			this.engineStatusLabel.Name = "engineStatusLabel";
			// 
			// CaptureItemCollectionForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(640, 520);
			this.Controls.Add(this.itemsControl);
			this.Controls.Add(this.devicePanel);
			this.Controls.Add(this.buttonPanel);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.formMenu);
			this.MainMenuStrip = this.formMenu;
			this.Name = "CaptureItemCollectionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Items";
			this.formMenu.ResumeLayout(false);
			this.formMenu.PerformLayout();
			this.devicePanel.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// The item control this form shows; a run form shows a run control.
		/// </summary>
		protected virtual CaptureItemCollectionControl CreateItemsControl()
		{
			// The default grid; CaptureRunForm overrides this to return a CaptureRunControl.
			return new CaptureItemCollectionControl();
		}
	}
}
