using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syrinex.EvvaDex;
using Syrinex.Gui.Ultra.Properties;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Appearance = Infragistics.Win.Appearance;
using Resources = Syrinex.EvvaDex.Resourcing.ClientResourceManager;

#pragma warning disable 1591
#pragma warning disable 108

namespace Syrinex.Gui.Ultra.Controls
{
    public partial class InteractiveMultiImagePictureBox
    {
        #region Fields

        protected UltraToolbarsManager toolManager;

        #endregion Fields 

        #region Windows Form Designer generated code

        private IContainer components;

        private Panel ControllablePictureBox_Fill_Panel;
        private UltraToolbarsDockArea _ControllablePictureBox_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _ControllablePictureBox_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _ControllablePictureBox_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _ControllablePictureBox_Toolbars_Dock_Area_Bottom;

        #endregion  Windows Form Designer generated code 

        #region Constructors

        public InteractiveMultiImagePictureBox()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Methods

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            Appearance appearance1 = new Appearance();
            Appearance appearance2 = new Appearance();
            Appearance appearance11 = new Appearance();
            UltraToolbar ultraToolbar1 = new UltraToolbar("pictureToolbar");
            LabelTool labelTool1 = new LabelTool("LabelTool1");
            ButtonTool buttonTool1 = new ButtonTool("ZoomIn");
            ButtonTool buttonTool2 = new ButtonTool("ZoomOut");
            ButtonTool buttonTool3 = new ButtonTool("ResetView");
            ButtonTool buttonTool4 = new ButtonTool("RotateClockwise");
            ButtonTool buttonTool5 = new ButtonTool("RotateCounterClockwise");
            ButtonTool buttonTool6 = new ButtonTool("TurnImage");
            ButtonTool buttonTool7 = new ButtonTool("GrayscaleBitonal");
            ButtonTool buttonTool8 = new ButtonTool("ZoomIn");
            Appearance appearance3 = new Appearance();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InteractiveMultiImagePictureBox));
            ButtonTool buttonTool9 = new ButtonTool("ZoomOut");
            Appearance appearance4 = new Appearance();
            ButtonTool buttonTool10 = new ButtonTool("ResetView");
            Appearance appearance5 = new Appearance();
            ButtonTool buttonTool11 = new ButtonTool("RotateClockwise");
            Appearance appearance6 = new Appearance();
            ButtonTool buttonTool12 = new ButtonTool("Left");
            ButtonTool buttonTool13 = new ButtonTool("Right");
            ButtonTool buttonTool14 = new ButtonTool("Up");
            ButtonTool buttonTool15 = new ButtonTool("Down");
            ButtonTool buttonTool16 = new ButtonTool("RotateCounterClockwise");
            Appearance appearance7 = new Appearance();
            LabelTool labelTool2 = new LabelTool("LabelTool1");
            Appearance appearance8 = new Appearance();
            ButtonTool buttonTool17 = new ButtonTool("TurnImage");
            Appearance appearance9 = new Appearance();
            ButtonTool buttonTool18 = new ButtonTool("GrayscaleBitonal");
            Appearance appearance10 = new Appearance();
            _imageView = new InteractiveImageView();
            toolManager = new UltraToolbarsManager(components);
            ControllablePictureBox_Fill_Panel = new Panel();
            _ControllablePictureBox_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            _ControllablePictureBox_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            _ControllablePictureBox_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            _ControllablePictureBox_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();

            ((ISupportInitialize)toolManager).BeginInit();
            ControllablePictureBox_Fill_Panel.SuspendLayout();
            SuspendLayout();
            appearance1.BackColor = SystemColors.ControlLightLight;
            appearance1.BackColor2 = SystemColors.Control;
            appearance1.BackGradientStyle = GradientStyle.ForwardDiagonal;
            _imageView.Appearance = appearance1;
            _imageView.BackColor = SystemColors.Control;
            _imageView.Dock = DockStyle.Fill;
            _imageView.DockBorderWidth = 0;
            _imageView.HighlightAlignment = ContentAlignment.TopLeft;
            _imageView.HighlightRectangle = new Rectangle(0, 0, 0, 0);
            _imageView.ImageAlign = ContentAlignment.MiddleCenter;
            _imageView.ImageAutoScroll = true;
            _imageView.ImageBorderWidth = 0;
            _imageView.ImageFit = DisplayFit.SizePreserveRatio;
            _imageView.Location = new Point(0, 0);
            _imageView.Name = "_imageView";
            appearance2.BackColor = SystemColors.ControlLightLight;
            appearance2.BackColor2 = SystemColors.Control;
            appearance2.BackGradientStyle = GradientStyle.ForwardDiagonal;
            appearance2.FontData.BoldAsString = "True";
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Middle";
            _imageView.NoImageAppearance = appearance2;
            _imageView.NoImageText = "";
            _imageView.Size = new Size(584, 427);
            _imageView.TabIndex = 0;
            appearance11.BackGradientStyle = GradientStyle.Vertical;
            toolManager.Appearance = appearance11;
            toolManager.DesignerFlags = 1;
            toolManager.DockWithinContainer = this;
            toolManager.LockToolbars = true;
            toolManager.RuntimeCustomizationOptions = RuntimeCustomizationOptions.None;
            toolManager.ShowFullMenusDelay = 500;
            toolManager.ShowQuickCustomizeButton = false;
            toolManager.Style = ToolbarStyle.Office2003;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.NonInheritedTools.AddRange(new ToolBase[] {
            labelTool1,
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7});
            ultraToolbar1.Settings.AllowCustomize = DefaultableBoolean.False;
            ultraToolbar1.Text = "pictureToolbar";
            toolManager.Toolbars.AddRange(new UltraToolbar[] {
            ultraToolbar1});
            toolManager.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            toolManager.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            toolManager.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            toolManager.ToolbarSettings.FillEntireRow = DefaultableBoolean.True;
            toolManager.ToolbarSettings.GrabHandleStyle = GrabHandleStyle.Caption;
            appearance3.Image = resources.GetObject("appearance3.Image");
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool8.SharedPropsInternal.Category = "PictureTools";
            buttonTool8.SharedPropsInternal.Shortcut = Shortcut.CtrlI;
            appearance4.Image = resources.GetObject("appearance4.Image");
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool9.SharedPropsInternal.Category = "PictureTools";
            buttonTool9.SharedPropsInternal.Shortcut = Shortcut.CtrlO;
            appearance5.Image = resources.GetObject("appearance5.Image");
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool10.SharedPropsInternal.Category = "PictureTools";
            buttonTool10.SharedPropsInternal.Shortcut = Shortcut.F5;
            appearance6.Image = resources.GetObject("appearance6.Image");
            buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool11.SharedPropsInternal.Category = "PictureTools";
            buttonTool11.SharedPropsInternal.Shortcut = Shortcut.CtrlR;
            buttonTool12.SharedPropsInternal.Category = "PictureTools";
            buttonTool13.SharedPropsInternal.Category = "PictureTools";
            buttonTool14.SharedPropsInternal.Category = "PictureTools";
            buttonTool15.SharedPropsInternal.Category = "PictureTools";
            appearance7.Image = resources.GetObject("appearance7.Image");
            buttonTool16.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            appearance8.FontData.BoldAsString = "True";
            appearance8.FontData.Name = "Arial";
            appearance8.TextHAlignAsString = "Left";
            labelTool2.SharedPropsInternal.AppearancesSmall.AppearanceOnToolbar = appearance8;
            labelTool2.SharedPropsInternal.Caption = "CaptionLabel";
            labelTool2.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            labelTool2.SharedPropsInternal.Visible = false;
            appearance9.Image = resources.GetObject("appearance9.Image");
            buttonTool17.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool17.SharedPropsInternal.Category = "PictureTools";
            appearance10.Image = resources.GetObject("appearance10.Image");
            buttonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            buttonTool18.SharedPropsInternal.Category = "PictureTools";
            toolManager.Tools.AddRange(new ToolBase[] {
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            labelTool2,
            buttonTool17,
            buttonTool18});
            toolManager.ToolClick += new ToolClickEventHandler(toolManager_ToolClick);
            ControllablePictureBox_Fill_Panel.AutoScroll = true;
            ControllablePictureBox_Fill_Panel.AutoScrollMargin = new Size(20, 20);
            ControllablePictureBox_Fill_Panel.AutoScrollMinSize = new Size(10, 10);
            ControllablePictureBox_Fill_Panel.Controls.Add(_imageView);
            ControllablePictureBox_Fill_Panel.Cursor = Cursors.Default;
            ControllablePictureBox_Fill_Panel.Dock = DockStyle.Fill;
            ControllablePictureBox_Fill_Panel.Location = new Point(0, 53);
            ControllablePictureBox_Fill_Panel.Name = "ControllablePictureBox_Fill_Panel";
            ControllablePictureBox_Fill_Panel.Size = new Size(584, 427);
            ControllablePictureBox_Fill_Panel.TabIndex = 0;
            _ControllablePictureBox_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _ControllablePictureBox_Toolbars_Dock_Area_Left.BackColor = Color.FromArgb(((byte)(158)), ((byte)(190)), ((byte)(245)));
            _ControllablePictureBox_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            _ControllablePictureBox_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _ControllablePictureBox_Toolbars_Dock_Area_Left.Location = new Point(0, 53);
            _ControllablePictureBox_Toolbars_Dock_Area_Left.Name = "_ControllablePictureBox_Toolbars_Dock_Area_Left";
            _ControllablePictureBox_Toolbars_Dock_Area_Left.Size = new Size(0, 427);
            _ControllablePictureBox_Toolbars_Dock_Area_Left.ToolbarsManager = toolManager;
            _ControllablePictureBox_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _ControllablePictureBox_Toolbars_Dock_Area_Right.BackColor = Color.FromArgb(((byte)(158)), ((byte)(190)), ((byte)(245)));
            _ControllablePictureBox_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _ControllablePictureBox_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _ControllablePictureBox_Toolbars_Dock_Area_Right.Location = new Point(584, 53);
            _ControllablePictureBox_Toolbars_Dock_Area_Right.Name = "_ControllablePictureBox_Toolbars_Dock_Area_Right";
            _ControllablePictureBox_Toolbars_Dock_Area_Right.Size = new Size(0, 427);
            _ControllablePictureBox_Toolbars_Dock_Area_Right.ToolbarsManager = toolManager;
            _ControllablePictureBox_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _ControllablePictureBox_Toolbars_Dock_Area_Top.BackColor = Color.FromArgb(((byte)(158)), ((byte)(190)), ((byte)(245)));
            _ControllablePictureBox_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _ControllablePictureBox_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _ControllablePictureBox_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            _ControllablePictureBox_Toolbars_Dock_Area_Top.Name = "_ControllablePictureBox_Toolbars_Dock_Area_Top";
            _ControllablePictureBox_Toolbars_Dock_Area_Top.Size = new Size(584, 53);
            _ControllablePictureBox_Toolbars_Dock_Area_Top.ToolbarsManager = toolManager;
            _ControllablePictureBox_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _ControllablePictureBox_Toolbars_Dock_Area_Bottom.BackColor = Color.FromArgb(((byte)(158)), ((byte)(190)), ((byte)(245)));
            _ControllablePictureBox_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _ControllablePictureBox_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _ControllablePictureBox_Toolbars_Dock_Area_Bottom.Location = new Point(0, 480);
            _ControllablePictureBox_Toolbars_Dock_Area_Bottom.Name = "_ControllablePictureBox_Toolbars_Dock_Area_Bottom";
            _ControllablePictureBox_Toolbars_Dock_Area_Bottom.Size = new Size(584, 0);
            _ControllablePictureBox_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolManager;
            Controls.Add(ControllablePictureBox_Fill_Panel);
            Controls.Add(_ControllablePictureBox_Toolbars_Dock_Area_Left);
            Controls.Add(_ControllablePictureBox_Toolbars_Dock_Area_Right);
            Controls.Add(_ControllablePictureBox_Toolbars_Dock_Area_Top);
            Controls.Add(_ControllablePictureBox_Toolbars_Dock_Area_Bottom);
            Name = "InteractiveMultiImagePictureBox";
            Size = new Size(584, 480);
            ((ISupportInitialize)toolManager).EndInit();
            ControllablePictureBox_Fill_Panel.ResumeLayout(false);
            ResumeLayout(false);


            //{ Resources

            Resources.Current.Bind(res =>
            {
                buttonTool8.SharedPropsInternal.Caption = Properties.Resources.ToolTipZoomIn;
                buttonTool9.SharedPropsInternal.Caption = Properties.Resources.ToolTipZoomOut;
                buttonTool10.SharedPropsInternal.Caption = Properties.Resources.ToolTipResetView;
                buttonTool11.SharedPropsInternal.Caption = Properties.Resources.ToolTipRotateClockwise;
                buttonTool12.SharedPropsInternal.Caption = Properties.Resources.ToolTipLeft;
                buttonTool13.SharedPropsInternal.Caption = Properties.Resources.ToolTipRight;
                buttonTool14.SharedPropsInternal.Caption = Properties.Resources.ToolTipUp;
                buttonTool15.SharedPropsInternal.Caption = Properties.Resources.ToolTipDown;
                buttonTool16.SharedPropsInternal.Caption = Properties.Resources.ToolTipRotateCounterClockwise;
                buttonTool17.SharedPropsInternal.Caption = Properties.Resources.ToolTipTurnImage;
                buttonTool18.SharedPropsInternal.Caption = Properties.Resources.ToolTipGSBW;
            });

            //}
        }

        #endregion
    }
}
