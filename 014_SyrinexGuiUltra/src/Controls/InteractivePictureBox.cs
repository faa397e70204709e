/*
 * Hosts an InteractiveImageView inside a scrolling panel below a locked Infragistics toolbar, and
 * passes zoom, rotate, pan and reset requests to that view. Commands come from three places:
 * toolbar clicks, routed by tool key in toolManager_ToolClick; arrow keys, handled in OnKeyDown;
 * and keys that a host form hands to ParentKeyDown. Assigning Image enables the toolbar only for a
 * non-null image, and when _resetViewOnNewImage is set it also runs ResetView. ResetView reapplies
 * _defaultImageFit and clears rotation. Static helpers scale a size to fit a target while keeping
 * its aspect ratio.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syrinex.EvvaDex;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;


namespace Syrinex.Gui.Ultra.Controls
{
	/// <summary>
	/// Picture box with a toolbar for zooming, rotating and panning the image.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class InteractivePictureBox : UserControl
	{
		#region Private Declarations

        /// <summary>
        /// Owns the single toolbar keyed "pictureToolbar". Several properties below look up that
        /// toolbar and its "LabelTool1" label by these string keys, so renaming either key in
        /// InitializeComponent breaks them.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolManager;
        private System.Windows.Forms.Panel ControllablePictureBox_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ControllablePictureBox_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ControllablePictureBox_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ControllablePictureBox_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ControllablePictureBox_Toolbars_Dock_Area_Bottom;
		private Controls.InteractiveImageView _imageView;
		/// <summary>
		/// When true, assigning Image calls ResetView. ResetViewOnNewImage also copies this value
		/// to the view's ResetOnNewImage.
		/// </summary>
		private bool _resetViewOnNewImage = true;
		/// <summary>
		/// Fit applied by ResetView; a new value takes effect only at the next reset.
		/// </summary>
		private Syrinex.EvvaDex.DisplayFit _defaultImageFit = Syrinex.EvvaDex.DisplayFit.FitAll;

		private System.ComponentModel.IContainer components;

        #endregion

		#region Constructor and Destructor

		public InteractivePictureBox()
		{
			InitializeComponent();
		}

        #endregion Constructor and Destructor


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		#region Component Designer generated code
		
		/// <summary>
		/// Each tool is declared twice under the same key: once on pictureToolbar and once in
		/// toolManager.Tools. Captions, icons and shortcuts are set on the manager-level copies
		/// through SharedProps. The Left/Right/Up/Down pan tools are registered only with the
		/// manager and are not placed on pictureToolbar. The caption label starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("pictureToolbar");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("LabelTool1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomIn");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomOut");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetView");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateClockwise");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateCounterClockwise");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomIn");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Syrinex.Gui.Ultra.Controls.InteractivePictureBox));
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomOut");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetView");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateClockwise");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Left");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Right");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Up");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Down");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateCounterClockwise");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("LabelTool1");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			this._imageView = new Syrinex.Gui.Ultra.Controls.InteractiveImageView();
			this.toolManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.ControllablePictureBox_Fill_Panel = new System.Windows.Forms.Panel();
			this._ControllablePictureBox_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ControllablePictureBox_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ControllablePictureBox_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ControllablePictureBox_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.toolManager)).BeginInit();
			this.ControllablePictureBox_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _imageView
			// 
			appearance1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance1.BackColor2 = System.Drawing.SystemColors.Control;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this._imageView.Appearance = appearance1;
			this._imageView.BackColor = System.Drawing.SystemColors.Control;
			this._imageView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._imageView.DockBorderWidth = 0;
			this._imageView.HighlightAlignment = System.Drawing.ContentAlignment.TopLeft;
			this._imageView.HighlightRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
			this._imageView.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._imageView.ImageAutoScroll = true;
			this._imageView.ImageBorderWidth = 0;
			this._imageView.ImageFit = Syrinex.EvvaDex.DisplayFit.FitAll;
			this._imageView.Location = new System.Drawing.Point(0, 0);
			this._imageView.Name = "_imageView";
			this._imageView.NoImageText = "";
			this._imageView.Size = new System.Drawing.Size(584, 453);
			this._imageView.TabIndex = 0;
			// 
			// toolManager
			// 
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalWithMiddle;
			this.toolManager.Appearance = appearance2;
			this.toolManager.DesignerFlags = 1;
			this.toolManager.DockWithinContainer = this;
			this.toolManager.LockToolbars = true;
			this.toolManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this.toolManager.ShowFullMenusDelay = 500;
			this.toolManager.ShowQuickCustomizeButton = false;
			this.toolManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Text = "pictureToolbar";
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            labelTool1,
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5});
			this.toolManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
			this.toolManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.toolManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			this.toolManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			this.toolManager.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			this.toolManager.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
			appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
			buttonTool6.SharedProps.AppearancesSmall.Appearance = appearance3;
			buttonTool6.SharedProps.Caption = "Zoom In";
			buttonTool6.SharedProps.Category = "PictureTools";
			buttonTool6.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
			buttonTool7.SharedProps.AppearancesSmall.Appearance = appearance4;
			buttonTool7.SharedProps.Caption = "Zoom Out";
			buttonTool7.SharedProps.Category = "PictureTools";
			buttonTool7.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
			buttonTool8.SharedProps.AppearancesSmall.Appearance = appearance5;
			buttonTool8.SharedProps.Caption = "Reset View";
			buttonTool8.SharedProps.Category = "PictureTools";
			buttonTool8.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F5;
			appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
			buttonTool9.SharedProps.AppearancesSmall.Appearance = appearance6;
			buttonTool9.SharedProps.Caption = "Rotate Clockwise";
			buttonTool9.SharedProps.Category = "PictureTools";
			buttonTool9.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			buttonTool10.SharedProps.Caption = "Left";
			buttonTool10.SharedProps.Category = "PictureTools";
			buttonTool11.SharedProps.Caption = "Right";
			buttonTool11.SharedProps.Category = "PictureTools";
			buttonTool12.SharedProps.Caption = "Up";
			buttonTool12.SharedProps.Category = "PictureTools";
			buttonTool13.SharedProps.Caption = "Down";
			buttonTool13.SharedProps.Category = "PictureTools";
			appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
			buttonTool14.SharedProps.AppearancesSmall.Appearance = appearance7;
			buttonTool14.SharedProps.Caption = "Rotate CounterClockwise";
			appearance8.FontData.BoldAsString = "True";
			appearance8.FontData.Name = "Arial";
			appearance8.TextHAlign = Infragistics.Win.HAlign.Center;
			labelTool2.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance8;
			labelTool2.SharedProps.Caption = "CaptionLabel";
			labelTool2.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyOnToolbars;
			labelTool2.SharedProps.Visible = false;
			this.toolManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            labelTool2});
			this.toolManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolManager_ToolClick);
			// 
			// ControllablePictureBox_Fill_Panel
			// 
			this.ControllablePictureBox_Fill_Panel.AutoScroll = true;
			this.ControllablePictureBox_Fill_Panel.AutoScrollMargin = new System.Drawing.Size(20, 20);
			this.ControllablePictureBox_Fill_Panel.AutoScrollMinSize = new System.Drawing.Size(10, 10);
			this.ControllablePictureBox_Fill_Panel.Controls.Add(this._imageView);
			this.ControllablePictureBox_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.ControllablePictureBox_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ControllablePictureBox_Fill_Panel.Location = new System.Drawing.Point(0, 27);
			this.ControllablePictureBox_Fill_Panel.Name = "ControllablePictureBox_Fill_Panel";
			this.ControllablePictureBox_Fill_Panel.Size = new System.Drawing.Size(584, 453);
			this.ControllablePictureBox_Fill_Panel.TabIndex = 0;
			// 
			// _ControllablePictureBox_Toolbars_Dock_Area_Left
			// 
			this._ControllablePictureBox_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ControllablePictureBox_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._ControllablePictureBox_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ControllablePictureBox_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ControllablePictureBox_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._ControllablePictureBox_Toolbars_Dock_Area_Left.Name = "_ControllablePictureBox_Toolbars_Dock_Area_Left";
			this._ControllablePictureBox_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 453);
			this._ControllablePictureBox_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolManager;
			// 
			// _ControllablePictureBox_Toolbars_Dock_Area_Right
			// 
			this._ControllablePictureBox_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ControllablePictureBox_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._ControllablePictureBox_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ControllablePictureBox_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ControllablePictureBox_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(584, 27);
			this._ControllablePictureBox_Toolbars_Dock_Area_Right.Name = "_ControllablePictureBox_Toolbars_Dock_Area_Right";
			this._ControllablePictureBox_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 453);
			this._ControllablePictureBox_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolManager;
			// 
			// _ControllablePictureBox_Toolbars_Dock_Area_Top
			// 
			this._ControllablePictureBox_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ControllablePictureBox_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._ControllablePictureBox_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ControllablePictureBox_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ControllablePictureBox_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ControllablePictureBox_Toolbars_Dock_Area_Top.Name = "_ControllablePictureBox_Toolbars_Dock_Area_Top";
			this._ControllablePictureBox_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(584, 27);
			this._ControllablePictureBox_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolManager;
			// 
			// _ControllablePictureBox_Toolbars_Dock_Area_Bottom
			// 
			this._ControllablePictureBox_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ControllablePictureBox_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
			this._ControllablePictureBox_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ControllablePictureBox_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ControllablePictureBox_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 480);
			this._ControllablePictureBox_Toolbars_Dock_Area_Bottom.Name = "_ControllablePictureBox_Toolbars_Dock_Area_Bottom";
			this._ControllablePictureBox_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(584, 0);
			this._ControllablePictureBox_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolManager;
			// 
			// InteractivePictureBox
			// 
			this.Controls.Add(this.ControllablePictureBox_Fill_Panel);
			this.Controls.Add(this._ControllablePictureBox_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._ControllablePictureBox_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._ControllablePictureBox_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._ControllablePictureBox_Toolbars_Dock_Area_Bottom);
			this.Name = "InteractivePictureBox";
			this.Size = new System.Drawing.Size(584, 480);
			((System.ComponentModel.ISupportInitialize)(this.toolManager)).EndInit();
			this.ControllablePictureBox_Fill_Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion Component Designer generated code
		

		#region Public Properties

		/// <summary>
		/// Maps to BackColor2, the second color of the toolbar's HorizontalWithMiddle gradient;
		/// ToolbarHighlightColor maps to the first color, BackColor.
		/// </summary>
		public Color ToolbarColor
		{
			get 
			{
				return this.toolManager.Appearance.BackColor2;
			}
			set 
			{
				this.toolManager.Appearance.BackColor2 = value;
			}
		}
		
		public Color ToolbarHighlightColor
		{
			get
			{
				return this.toolManager.Appearance.BackColor;
			}
			set
			{
				this.toolManager.Appearance.BackColor = value;
			}
		}
		
		public Color ToolbarTextColor
		{
			get
			{
				return this.toolManager.Appearance.ForeColor;
			}
			set
			{
				this.toolManager.Appearance.ForeColor = value;
			}
		}
		
		public ToolbarStyle ToolbarStyle
		{
			get
			{
				return this.toolManager.Style;
			}
			set
			{
				this.toolManager.Style = value;
			}
		}

		public Image Image
		{
			get
			{
				return this._imageView.Image;
			}
			set
			{
				// The image is stored before ResetView runs, so the default fit is computed
				// against the new image.
				this._imageView.Image = value;
				if (this._resetViewOnNewImage)
				{
					this.ResetView();
				}
				// A null image disables every toolbar tool, including their keyboard shortcuts.
				this.toolManager.Enabled = ( value != null );
			}
		}

		public String NoImageText
		{
			get
			{
				return this._imageView.NoImageText;
			}
			set
			{
				this._imageView.NoImageText = value;
			}
		}

		public Infragistics.Win.AppearanceBase Appearance
		{
			get
			{
				return this._imageView.Appearance;
			}
			set
			{
				this._imageView.Appearance = value;
			}
		}

		public bool ToolbarVisible
		{
			get
			{
				return this.toolManager.Toolbars["pictureToolbar"].Visible;
			}
			set
			{
				this.toolManager.Toolbars["pictureToolbar"].Visible = value;
			}
		}

		public string ToolbarCaption
		{
			get
			{
				return this.toolManager.Toolbars["pictureToolbar"].Tools["LabelTool1"].SharedProps.Caption;
			}
			set
			{
				// Goes through the label instance on pictureToolbar; its caption is shared with
				// the manager-level tool of the same key.
				this.toolManager.Toolbars["pictureToolbar"].Tools["LabelTool1"].SharedProps.Caption = value;
			}
		}
		
		public bool ToolbarCaptionVisible
		{
			get
			{
				return this.toolManager.Toolbars["pictureToolbar"].Tools["LabelTool1"].SharedProps.Visible;
			}
			set
			{
				this.toolManager.Toolbars["pictureToolbar"].Tools["LabelTool1"].SharedProps.Visible = value;
			}
		}
		
		public bool ResetViewOnNewImage
		{
			get
			{
				return this._resetViewOnNewImage;
			}
			set
			{
				this._resetViewOnNewImage = value;
				// Keeps this control's flag and the view's own flag in step, so both layers agree
				// on resetting.
				this._imageView.ResetOnNewImage = value;
			}
		}

		public Syrinex.EvvaDex.DisplayFit DefaultImageFit
		{
			get
			{
				return this._defaultImageFit;
			}
			set
			{
				this._defaultImageFit = value;
			}
		}
		
		public ContentAlignment ImageAlignment
		{
			get
			{
				return this._imageView.ImageAlign;
			}
			set
			{
				this._imageView.ImageAlign = value;
			}
		}

		#endregion Public Properties

		#region Generic Methods

		public void ZoomIn()
		{
			this._imageView.ZoomIn();
		}

		public void ZoomOut()
		{
			this._imageView.ZoomOut();
		}

		public void ResetView()
		{
			// Callers include the Image setter, the ResetView tool (F5), OnLoad and
			// ExternalOnSizeChanged.
			this._imageView.ImageFit = this._defaultImageFit;
			this._imageView.RotateReset();
		}

		public void RotateClockwise() 
		{
			this._imageView.RotateClockwise();
		}

		public void RotateCounterClockwise()
		{
			this._imageView.RotateCounterClockwise();
		}
	
		public void PanLeft()
		{
			this._imageView.PanLeft();
		}

		public void PanRight()
		{
			this._imageView.PanRight();
		}

		public void PanUp()
		{
			this._imageView.PanUp();
		}

		public void PanDown()
		{
			this._imageView.PanDown();
		}

		public void ParentKeyDown( System.Windows.Forms.KeyEventArgs e )
		{
			// Matches on KeyCode, which ignores modifiers, so Ctrl+R still rotates. Add and
			// Subtract are the numeric keypad keys.
			switch( e.KeyCode )
			{
				case Keys.Add:
					this.ZoomIn();
					break;
				case Keys.Subtract:
					this.ZoomOut();
					break;
				case Keys.R:
					this.RotateClockwise();
					break;
				case Keys.L:
					this.RotateCounterClockwise();
					break;
				case Keys.Down:
					// Only Ctrl+Down zooms here; a plain Down arrow is left to OnKeyDown, which
					// pans.
					if( e.Control )
						this.ZoomOut();
					break;
				case Keys.Up:
					if( e.Control )
						this.ZoomIn();
					break;
			}
		}

		public void ExternalOnSizeChanged()
		{
			// for reset pan scroll bar
			this.ControllablePictureBox_Fill_Panel.Dock = DockStyle.None;
			// Switching Dock to None and back to Fill makes the panel and view lay themselves out
			// again, which resets the scroll range.
			this._imageView.Dock = DockStyle.None;
			this.ControllablePictureBox_Fill_Panel.Dock = DockStyle.Fill;
			this._imageView.Dock = DockStyle.Fill;
			// The view is told about the size change only after it has been re-docked to its new
			// size. ResetView runs last so the fit uses that size.
			this._imageView.ExternalOnSizeChanged();
			this.ResetView();
		}
	
		// we need to overrload OnKeyDown and return true if a pan key is pressed 'cause its not the same as input key.
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The pan is done and Handled is set before base.OnKeyDown raises KeyDown, so
			// subscribers see these arrow keys as already handled.
			switch (e.KeyCode)
			{
				case Keys.Left:
					this.PanLeft();
					e.Handled = true;
					break;
				case Keys.Right:
					this.PanRight();
					e.Handled = true;
					break;
				case Keys.Up:
					this.PanUp();
					e.Handled = true;
					break;
				case Keys.Down:
					this.PanDown();
					e.Handled = true;
					break;
			}
			base.OnKeyDown (e);
		}

        // When dictating input keys, we need to know which ones are the PAN keys, and these keys should be overridden by our custom functions (used when the PictureBox is hosted by another application or the hassle will not end...)
		protected override bool IsInputKey(Keys keyData)
		{
			switch( keyData )
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					// Returning true keeps the arrows from moving focus between controls and sends
					// them to OnKeyDown instead.
					return true;
			}
			return base.IsInputKey (keyData);
		}

		private void toolManager_ToolClick(object sender, ToolClickEventArgs e)
		{
			// Keys match those given in InitializeComponent. Any other key, such as the caption
			// label's, does nothing.
			switch( e.Tool.Key )
			{
				case "ZoomIn":
					this.ZoomIn();
					break;
				case "ZoomOut":
					this.ZoomOut();
					break;
				case "ResetView":
					this.ResetView();
					break;
				case "RotateClockwise":
					this.RotateClockwise();
					break;
				case "RotateCounterClockwise":
					this.RotateCounterClockwise();
					break;
				case "Left":
					this.PanLeft();
					break;
				case "Right":
					this.PanRight();
					break;
				case "Up":
					this.PanUp();
					break;
				case "Down":
					this.PanDown();
					break;
            }
        }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// Resets once the control is loaded, so an image assigned before load still gets the
			// default fit.
			this.ResetView();
		}
	
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
		}

		#endregion Generic Methods

		#region Static procedures

		/// <summary>
		/// Change size to preserve ratio of an image.
		/// </summary>
		/// <param name="desiredSize">Display size.</param>
		/// <param name="originalSize">Original size of the image.</param>
		/// <returns>A SizeF structure with the values of the calculated size.</returns>
		public static SizeF PreserveRatioScale( SizeF desiredSize, SizeF originalSize )
		{
			SizeF scaledSize = new SizeF( 0, 0 );
			// Compares how far each dimension must shrink and fits the tighter one. For example,
			// 800x600 into 400x400 gives 1.5 against 2, so the else branch runs: width 400, height
			// 600*(400/800)=300.
			if( (originalSize.Height / desiredSize.Height) > (originalSize.Width / desiredSize.Width) ) 
			{
				scaledSize.Height = (float)desiredSize.Height;
				scaledSize.Width  = (float)( originalSize.Width * (scaledSize.Height / originalSize.Height)  );
			} 
			else 
			{
				scaledSize.Width  = (float)desiredSize.Width;
				scaledSize.Height = (float)( originalSize.Height * (scaledSize.Width / originalSize.Width)  );
			}
			return scaledSize;
		}
		
		/// <summary>
		/// Change size to preserve ratio of an image.
		/// </summary>
		/// <param name="desiredSize">Display size.</param>
		/// <param name="originalSize">Original size of the image.</param>
		/// <returns>A Size structure with the values of the calculated size.</returns>
		public static Size PreserveRatioScale( Size desiredSize, Size originalSize )
		{
			SizeF desiredSizeF = new SizeF( (float) desiredSize.Width, (float) desiredSize.Height );
			SizeF originalSizeF = new SizeF( (float) originalSize.Width, (float) originalSize.Height );
			
			SizeF scaledSizeF = InteractivePictureBox.PreserveRatioScale( desiredSizeF, originalSizeF );

			// Casting truncates, so 299.7 becomes 299 and the result can be one pixel short of the
			// float size.
			Size scaledSize = new Size( (int) scaledSizeF.Width, (int) scaledSizeF.Height );
			return scaledSize;
		}

		private static Image Zoom( Image image, int percent )
		{
			if (image == null)
				return null;

			// Scales both sides by percent; for example 150 on a 200x100 image gives 300x150. The
			// new Bitmap belongs to the caller, and a null image returns null before any
			// allocation.
			SizeF imageSize = new SizeF( (float) image.Width * (float) percent / 100f, (float) image.Height * (float) percent / 100f);
			float ratio = percent / 100.0f;
			Size newSize = new Size((int) imageSize.Width, (int) imageSize.Height);

			Bitmap zoomedImage = new Bitmap(newSize.Width, newSize.Height);
			using (Graphics g = Graphics.FromImage(zoomedImage)) 
			{
				g.DrawImage(image, 0, 0, newSize.Width, newSize.Height);
			}

			return zoomedImage;
		}

        #endregion Static procedures

        /// <summary>
        /// Relays a key event from the image view into this control's OnKeyDown, so the arrow keys
        /// pan the same way when the view has focus.
        /// </summary>
        private void _imageView_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
        {
            this.OnKeyDown( e );
        }
    }
}
