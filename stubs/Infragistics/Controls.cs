// Stand-in for the Infragistics WinForms controls (commercial, not served): the label, button, group box, editors,
// progress bar, scroll bar, status bar and explorer bar that the project calls, on plain WinForms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
	public enum GroupBoxBorderStyle { Default, Rectangular, Extended }

	/// <summary>A label painted with its Appearance (gradient, image, aligned text).</summary>
	public class UltraLabel : Label
	{
		private AppearanceBase _appearance;
		private Size _padding;

		public UltraLabel() { DoubleBuffered = true; ResizeRedraw = true; }

		public AppearanceBase Appearance
		{
			get { return _appearance ?? (Appearance = new Appearance()); }
			set { AppearanceBase.Attach(ref _appearance, value, AppearanceChanged); }
		}

		public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }

		/// <summary>Horizontal and vertical space between the border and the text.</summary>
		public new Size Padding { get { return _padding; } set { _padding = value; Invalidate(); } }

		private void AppearanceChanged(object sender, EventArgs e) { Invalidate(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle bounds = ClientRectangle;
			Appearance.DrawBackground(e.Graphics, bounds, BackColor);
			bounds.Inflate(-_padding.Width, -_padding.Height);
			Appearance.DrawContent(e.Graphics, bounds, Text, Font, ForeColor, HAlign.Left);
		}
	}

	/// <summary>
	/// Adds nothing to the WinForms Button in this stub, unlike Infragistics' UltraButton, which
	/// has its own Appearance and button styles.
	/// </summary>
	public class UltraButton : Button
	{
	}

	/// <summary>Space inside an UltraGroupBox's border; each side is set on its own.</summary>
	public class GroupBoxPadding
	{
		private readonly Control _owner;
		internal GroupBoxPadding(Control owner) { _owner = owner; }
		public int Left { get { return _owner.Padding.Left; } set { Padding p = _owner.Padding; p.Left = value; _owner.Padding = p; } }
		public int Top { get { return _owner.Padding.Top; } set { Padding p = _owner.Padding; p.Top = value; _owner.Padding = p; } }
		public int Right { get { return _owner.Padding.Right; } set { Padding p = _owner.Padding; p.Right = value; _owner.Padding = p; } }
		public int Bottom { get { return _owner.Padding.Bottom; } set { Padding p = _owner.Padding; p.Bottom = value; _owner.Padding = p; } }
	}

	public class UltraGroupBox : GroupBox, ISupportInitialize
	{
		public UltraGroupBox() { ContentPadding = new GroupBoxPadding(this); }
		/// <summary>
		/// The border style is only stored: the plain GroupBox border is drawn whatever it holds,
		/// whereas Infragistics draws the chosen style.
		/// </summary>
		public GroupBoxBorderStyle BorderStyle { get; set; }
		public GroupBoxPadding ContentPadding { get; }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>A text box with Infragistics' edit-mode and value events.</summary>
	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		private AppearanceBase _appearance;

		public event EventHandler ValueChanged;
		public event EventHandler AfterEnterEditMode;
		public event EventHandler AfterExitEditMode;

		public AppearanceBase Appearance
		{
			get { return _appearance ?? (Appearance = new Appearance()); }
			set { AppearanceBase.Attach(ref _appearance, value, AppearanceChanged); }
		}

		public ShowInkButton ShowInkButton { get; set; }
		public bool ShowOverflowIndicator { get; set; }

		private void AppearanceChanged(object sender, EventArgs e)
		{
			TextAlign = _appearance.TextHAlign == HAlign.Center ? HorizontalAlignment.Center : _appearance.TextHAlign == HAlign.Right ? HorizontalAlignment.Right : HorizontalAlignment.Left;
			if (!_appearance.ForeColor.IsEmpty) ForeColor = _appearance.ForeColor;
			if (!_appearance.BackColor.IsEmpty) BackColor = _appearance.BackColor;
		}

		protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); ValueChanged?.Invoke(this, e); }
		protected override void OnEnter(EventArgs e) { base.OnEnter(e); AfterEnterEditMode?.Invoke(this, e); }
		protected override void OnLeave(EventArgs e) { base.OnLeave(e); AfterExitEditMode?.Invoke(this, e); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>Paints its Appearance background and the image (or DefaultImage), scaled as ScaleImage says.</summary>
	public class UltraPictureBox : Control
	{
		private AppearanceBase _appearance;
		private object _image;

		public event EventHandler ImageChanged;

		public UltraPictureBox() { DoubleBuffered = true; ResizeRedraw = true; SetStyle(ControlStyles.SupportsTransparentBackColor, true); }

		public AppearanceBase Appearance
		{
			get { return _appearance ?? (Appearance = new Appearance()); }
			set { AppearanceBase.Attach(ref _appearance, value, AppearanceChanged); }
		}

		public object Image
		{
			get { return _image; }
			set
			{
				if (ReferenceEquals(_image, value)) return;
				_image = value;
				Invalidate();
				ImageChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public Image DefaultImage { get; set; }
		public Color BorderShadowColor { get; set; }
		public ScaleImage ScaleImage { get; set; }

		private void AppearanceChanged(object sender, EventArgs e) { Invalidate(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Appearance.DrawBackground(e.Graphics, ClientRectangle, BackColor);
			Image image = _image as Image ?? DefaultImage;
			if (image == null) return;
			Size size = image.Size;
			bool scale = ScaleImage == ScaleImage.Always || (ScaleImage == ScaleImage.OnlyWhenNeeded && (size.Width > Width || size.Height > Height));
			if (scale && size.Width > 0 && size.Height > 0)
			{
				float ratio = Math.Min((float)Width / size.Width, (float)Height / size.Height);
				size = new Size((int)(size.Width * ratio), (int)(size.Height * ratio));
			}
			e.Graphics.DrawImage(image, (Width - size.Width) / 2, (Height - size.Height) / 2, size.Width, size.Height);
		}
	}
}

namespace Infragistics.Win.UltraWinProgressBar
{
	public class UltraProgressBar : ProgressBar
	{
		/// <summary>
		/// These settings are only stored: the WinForms ProgressBar draws the same bar whatever
		/// they hold, whereas Infragistics' bar paints with its appearances and can show percent
		/// text.
		/// </summary>
		public AppearanceBase Appearance { get; set; } = new Appearance();
		public AppearanceBase FillAppearance { get; set; } = new Appearance();
		public UIElementBorderStyle BorderStyle { get; set; }
		public string PercentFormat { get; set; }
		public int SegmentWidth { get; set; }
		public bool SupportThemes { get; set; }
		public bool TextVisible { get; set; }
	}
}

namespace Infragistics.Win.UltraWinScrollBar
{
	public class ScrollBarInfo
	{
		private readonly UltraScrollBar _owner;
		internal ScrollBarInfo(UltraScrollBar owner) { _owner = owner; }
		public bool Enabled { get { return _owner.Bar.Enabled; } set { _owner.Bar.Enabled = value; } }
		public bool SetFocusOnClick { get; set; }
		public int SmallChange { get { return _owner.Bar.SmallChange; } set { _owner.Bar.SmallChange = value; } }
		public Orientation Orientation
		{
			get { return _owner.Bar is VScrollBar ? Orientation.Vertical : Orientation.Horizontal; }
			set { if (value != Orientation) _owner.SetBar(value == Orientation.Vertical ? (ScrollBar)new VScrollBar() : new HScrollBar()); }
		}
	}

	/// <summary>An HScrollBar or VScrollBar, as ScrollBarInfo.Orientation says.</summary>
	public class UltraScrollBar : Control, ISupportInitialize
	{
		internal ScrollBar Bar;

		public event ScrollEventHandler Scroll;
		public event EventHandler ValueChanged;

		public UltraScrollBar()
		{
			ScrollBarInfo = new ScrollBarInfo(this);
			SetBar(new HScrollBar());
		}

		public ScrollBarInfo ScrollBarInfo { get; }
		public Size NonAutoSize { get; set; }
		public int Minimum { get { return Bar.Minimum; } set { Bar.Minimum = value; } }
		public int Maximum { get { return Bar.Maximum; } set { Bar.Maximum = value; } }
		public int Value { get { return Bar.Value; } set { Bar.Value = value; } }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		internal void SetBar(ScrollBar bar)
		{
			if (Bar != null)
			{
				bar.Minimum = Bar.Minimum; bar.Maximum = Bar.Maximum; bar.Value = Bar.Value; bar.SmallChange = Bar.SmallChange; bar.Enabled = Bar.Enabled;
				Controls.Remove(Bar);
				Bar.Dispose();
			}
			Bar = bar;
			bar.Dock = DockStyle.Fill;
			bar.Scroll += (s, e) => Scroll?.Invoke(this, e);
			bar.ValueChanged += (s, e) => ValueChanged?.Invoke(this, e);
			Controls.Add(bar);
		}
	}
}

namespace Infragistics.Win.UltraWinStatusBar
{
	public enum PanelSizingMode { Default, Fixed, Automatic, Spring }
	public enum PanelStyle { Default, Text, Time }
	public enum ViewStyle { Default, Standard }

	/// <summary>A status strip label found by Key; Spring panels take the free width.</summary>
	public class UltraStatusPanel : ToolStripStatusLabel
	{
		private PanelStyle _style;
		private Size _padding;
		public string Key { get { return Name; } set { Name = value; } }
		public AppearanceBase Appearance { get; set; } = new Appearance();
		public new UIElementBorderStyle BorderStyle { get; set; }
		public string CharacterPositionFormat { get; set; }
		public int MinWidth { get; set; }
		public new Size Padding { get { return _padding; } set { _padding = value; base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); } }
		/// <summary>
		/// Only Spring is kept, so Fixed or Default reads back as Automatic in this stub, unlike
		/// Infragistics, where the property returns the mode that was set.
		/// </summary>
		public PanelSizingMode SizingMode { get { return Spring ? PanelSizingMode.Spring : PanelSizingMode.Automatic; } set { Spring = value == PanelSizingMode.Spring; } }
		private Timer _clock;

		/// <summary>A Time panel shows the time of day, kept current.</summary>
		public PanelStyle Style
		{
			get { return _style; }
			set
			{
				_style = value;
				if (value != PanelStyle.Time || _clock != null) return;
				Text = DateTime.Now.ToShortTimeString();
				_clock = new Timer { Interval = 1000 };
				_clock.Tick += (s, e) => Text = DateTime.Now.ToShortTimeString();
				_clock.Start();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) _clock?.Dispose();
			base.Dispose(disposing);
		}
	}

	public class UltraStatusBar : StatusStrip
	{
		public UltraStatusBar() { Panels = new PanelsCollection(this); }
		public PanelsCollection Panels { get; }
		public AppearanceBase Appearance { get; set; } = new Appearance();
		public ViewStyle ViewStyle { get; set; }

		public class PanelsCollection : KeyedList<UltraStatusPanel>
		{
			private readonly UltraStatusBar _owner;
			internal PanelsCollection(UltraStatusBar owner) : base(p => p.Key) { _owner = owner; }
			protected override void InsertItem(int index, UltraStatusPanel item) { base.InsertItem(index, item); _owner.Items.Insert(index, item); }
		}
	}
}

namespace Infragistics.Win.UltraWinExplorerBar
{
	public enum PropertyIds { Visible, Expanded, Enabled }

	public class GroupEventArgs : EventArgs
	{
		public GroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
		public UltraExplorerBarGroup Group { get; }
	}

	public delegate void GroupClickEventHandler(object sender, GroupEventArgs e);

	public class UltraExplorerBarItemSettings
	{
		public DefaultableBoolean Enabled { get; set; } = DefaultableBoolean.Default;
	}

	public class UltraExplorerBarItem
	{
		public UltraExplorerBarItem(string key) { Key = key; }
		public string Key { get; }
		public string Text { get; set; }
		public bool Visible { get; set; } = true;
		public UltraExplorerBarItemSettings Settings { get; } = new UltraExplorerBarItemSettings();
	}

	/// <summary>A group of the explorer bar, shown as a header button that raises GroupClick.</summary>
	public class UltraExplorerBarGroup
	{
		internal readonly Button Header = new Button { Dock = DockStyle.Top };
		private bool _visible = true;

		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		public UltraExplorerBarGroup(string key) { Key = key; Header.Text = key; }
		public string Key { get; }
		public string Text { get { return Header.Text; } set { Header.Text = value; } }
		public bool Expanded { get; set; } = true;
		public bool Enabled { get { return Header.Enabled; } set { Header.Enabled = value; } }
		public KeyedList<UltraExplorerBarItem> Items { get; } = new KeyedList<UltraExplorerBarItem>(i => i.Key);

		public bool Visible
		{
			get { return _visible; }
			set
			{
				if (_visible == value) return;
				_visible = Header.Visible = value;
				SubObjectPropChanged?.Invoke(new PropChangeInfo(this, PropertyIds.Visible));
			}
		}
	}

	/// <summary>
	/// Only the group headers are drawn in this stub: items are never shown and Expanded is just
	/// stored, whereas Infragistics lists each group's items under its header and collapses them
	/// when Expanded is false.
	/// </summary>
	public class UltraExplorerBar : Panel
	{
		public event GroupClickEventHandler GroupClick;

		public UltraExplorerBar() { Groups = new GroupsCollection(this); }
		public GroupsCollection Groups { get; }

		public class GroupsCollection : KeyedList<UltraExplorerBarGroup>
		{
			private readonly UltraExplorerBar _owner;
			internal GroupsCollection(UltraExplorerBar owner) : base(g => g.Key) { _owner = owner; }
			protected override void InsertItem(int index, UltraExplorerBarGroup item)
			{
				base.InsertItem(index, item);
				item.Header.Click += (s, e) => _owner.GroupClick?.Invoke(_owner, new GroupEventArgs(item));
				_owner.Controls.Add(item.Header);
				item.Header.BringToFront();
			}
		}
	}
}
