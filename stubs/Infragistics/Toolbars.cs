// Stand-in for the Infragistics toolbars manager (commercial, not served): tools, toolbars, option sets and dock
// areas as the project calls them. A toolbar shows as a ToolStrip (a main menu bar as a MenuStrip) in the dock area.
// Tools with the same key share one SharedProps, the one of the tool in the manager's Tools.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Toolbars, tools and option sets are kept as plain objects. When a top dock area is
	/// registered, the manager rebuilds every toolbar as a new ToolStrip or MenuStrip in that area.
	/// It does so on adding a toolbar or a toolbar's tool, on registering an area and at EndInit.
	/// Tools of one key reach their shown items through the manager tool's SharedProps. State
	/// buttons keep the other tools of their key and their option set in step.
	/// </summary>
	public enum DockedPosition { Left, Right, Top, Bottom }
	public enum GrabHandleStyle { Default, None, Caption }
	public enum RuntimeCustomizationOptions { Default, None }
	public enum ToolbarStyle { Default, Office2003 }
	public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, ImageAndText, TextOnlyAlways, TextOnlyOnToolbars }
	public enum StateButtonMenuDisplayStyle { Default, DisplayCheckmark }

	public class ToolClickEventArgs : EventArgs
	{
		public ToolClickEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; }
	}

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public class ToolAppearances
	{
		public AppearanceBase Appearance { get; set; } = new Appearance();
		public AppearanceBase AppearanceOnToolbar { get; set; }
	}

	/// <summary>What all tools of one key share; changes reach the tools already shown.</summary>
	public class SharedProps
	{
		internal readonly List<ToolStripItem> Items = new List<ToolStripItem>();
		private string _caption, _toolTip;
		private bool _enabled = true, _visible = true;

		public ToolAppearances AppearancesSmall { get; } = new ToolAppearances();
		public ToolAppearances AppearancesLarge { get; } = new ToolAppearances();
		public string Category { get; set; }
		public string CustomizerCaption { get; set; }
		public ToolDisplayStyle DisplayStyle { get; set; }
		public Shortcut Shortcut { get; set; }
		public string Caption { get { return _caption; } set { _caption = value; Apply(Items, i => i.Text = value); } }
		public string ToolTipText { get { return _toolTip; } set { _toolTip = value; Apply(Items, i => i.ToolTipText = value); } }
		public bool Enabled { get { return _enabled; } set { _enabled = value; Apply(Items, i => i.Enabled = value); } }
		public bool Visible { get { return _visible; } set { _visible = value; Apply(Items, i => i.Available = value); } }

		/// <summary>Tools are not controls and may be set from any thread: the shown items change on their strip's thread.</summary>
		internal static void Apply(List<ToolStripItem> items, Action<ToolStripItem> change)
		{
			foreach (ToolStripItem item in items.ToArray())
			{
				ToolStrip strip = item.Owner ?? item.GetCurrentParent();
				if (strip != null && strip.IsHandleCreated && strip.InvokeRequired) strip.BeginInvoke(change, item);
				else change(item);
			}
		}
	}

	public class InstanceProps
	{
		public bool IsFirstInGroup { get; set; }
	}

	public abstract class ToolBase
	{
		private readonly SharedProps _shared = new SharedProps();
		internal UltraToolbarsManager OwnerManager;
		internal object Parent;

		protected ToolBase(string key) { Key = key; }

		public string Key { get; }
		public InstanceProps InstanceProps { get; } = new InstanceProps();
		public SharedProps SharedPropsInternal { get { return SharedProps; } }

		public SharedProps SharedProps
		{
			get
			{
				UltraToolbarsManager manager = Manager;
				return manager != null && manager.Tools.Exists(Key) && manager.Tools[Key] != this ? manager.Tools[Key].SharedProps : _shared;
			}
		}

		public bool EnabledResolved { get { return SharedProps.Enabled && (Manager == null || Manager.Enabled); } }

		internal UltraToolbarsManager Manager
		{
			get { return OwnerManager ?? (Parent as UltraToolbar)?.Manager ?? (Parent as ToolBase)?.Manager; }
		}

		/// <summary>A new tool of this kind with the key, for Tools.AddTool.</summary>
		internal abstract ToolBase NewInstance(string key);

		internal virtual ToolStripItem CreateItem(bool inMenu)
		{
			SharedProps props = SharedProps;
			ToolStripItem item = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
			item.Text = props.Caption;
			item.ToolTipText = props.ToolTipText;
			item.Image = (props.AppearancesSmall.Appearance.Image ?? props.AppearancesLarge.Appearance.Image) as Image;
			item.DisplayStyle = props.DisplayStyle == ToolDisplayStyle.TextOnlyAlways || (!inMenu && props.DisplayStyle == ToolDisplayStyle.TextOnlyOnToolbars) || item.Image == null
				? ToolStripItemDisplayStyle.Text
				: !inMenu && (props.DisplayStyle == ToolDisplayStyle.ImageOnlyOnToolbars || props.DisplayStyle == ToolDisplayStyle.Default) ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
			// Only a menu item gets the shortcut, so a tool shown only as a toolbar button has no
			// working shortcut in this stub, unlike Infragistics, which handles a tool's shortcut
			// wherever the tool is placed.
			if (inMenu && props.Shortcut != Shortcut.None) ((ToolStripMenuItem)item).ShortcutKeys = (Keys)props.Shortcut;
			item.Enabled = props.Enabled;
			item.Available = props.Visible;
			item.Click += (s, e) => OnClick();
			props.Items.Add(item);
			return item;
		}

		internal virtual void OnClick()
		{
			Manager?.OnToolClick(this);
		}
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
		internal override ToolBase NewInstance(string key) { return new ButtonTool(key); }
	}

	public class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key) { }
		internal override ToolBase NewInstance(string key) { return new LabelTool(key); }

		internal override ToolStripItem CreateItem(bool inMenu)
		{
			SharedProps props = SharedProps;
			var label = new ToolStripLabel(props.Caption) { Available = props.Visible };
			AppearanceBase appearance = props.AppearancesSmall.AppearanceOnToolbar;
			if (appearance != null) label.Font = appearance.FontData.Apply(label.Font);
			props.Items.Add(label);
			return label;
		}
	}

	/// <summary>A button that stays checked; in an option set, checking one unchecks the others.</summary>
	public class StateButtonTool : ToolBase
	{
		private bool _checked;
		internal readonly List<ToolStripItem> Items = new List<ToolStripItem>();

		public StateButtonTool(string key, string optionSetKey) : base(key) { OptionSetKey = optionSetKey; }
		public string OptionSetKey { get; set; }
		public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }
		internal override ToolBase NewInstance(string key) { return new StateButtonTool(key, OptionSetKey); }

		public bool Checked
		{
			get { return _checked; }
			set
			{
				bool changed = _checked != value;
				// The tools of one key show one state.
				var same = new List<StateButtonTool> { this };
				if (Manager != null) foreach (StateButtonTool tool in Manager.AllTools<StateButtonTool>()) if (tool.Key == Key && tool != this) same.Add(tool);
				foreach (StateButtonTool tool in same)
				{
					tool._checked = value;
					SharedProps.Apply(tool.Items, item => Check(item, value));
				}
				OptionSet set = Manager != null && !string.IsNullOrEmpty(OptionSetKey) && Manager.OptionSets.Exists(OptionSetKey) ? Manager.OptionSets[OptionSetKey] : null;
				if (value && set != null && set.SelectedTool?.Key != Key) set.SelectedTool = this;
				// A change of state, in code or by a click, is a click of the tool.
				if (changed) base.OnClick();
			}
		}

		private static void Check(ToolStripItem item, bool value)
		{
			if (item is ToolStripButton) ((ToolStripButton)item).Checked = value;
			else ((ToolStripMenuItem)item).Checked = value;
		}

		internal override ToolStripItem CreateItem(bool inMenu)
		{
			ToolStripItem item = base.CreateItem(inMenu);
			Items.Add(item);
			Check(item, _checked);
			return item;
		}

		internal override void OnClick()
		{
			OptionSet set = Manager != null && !string.IsNullOrEmpty(OptionSetKey) && Manager.OptionSets.Exists(OptionSetKey) ? Manager.OptionSets[OptionSetKey] : null;
			if (!_checked || set == null || set.AllowAllUp) Checked = !_checked;
			else base.OnClick();
		}
	}

	/// <summary>A drop-down (a menu in a menu bar) holding its own Tools.</summary>
	public class PopupMenuTool : ToolBase
	{
		public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(this); }
		public ToolsCollection Tools { get; }
		internal override ToolBase NewInstance(string key) { return new PopupMenuTool(key); }

		internal override ToolStripItem CreateItem(bool inMenu)
		{
			SharedProps props = SharedProps;
			ToolStripDropDownItem item = inMenu ? new ToolStripMenuItem(props.Caption) : (ToolStripDropDownItem)new ToolStripDropDownButton(props.Caption);
			item.Enabled = props.Enabled;
			item.Available = props.Visible;
			props.Items.Add(item);
			// The menu's tools are those of the root tool of this key.
			PopupMenuTool root = Manager != null && Manager.Tools.Exists(Key) ? Manager.Tools[Key] as PopupMenuTool ?? this : this;
			foreach (ToolBase tool in root.Tools.Count > 0 ? root.Tools : Tools)
			{
				if (tool.InstanceProps.IsFirstInGroup && item.DropDownItems.Count > 0) item.DropDownItems.Add(new ToolStripSeparator());
				item.DropDownItems.Add(tool.CreateItem(true));
			}
			return item;
		}
	}

	public class ToolsCollection : KeyedList<ToolBase>
	{
		private readonly object _owner;
		internal ToolsCollection(object owner) : base(t => t.Key) { _owner = owner; }

		protected override void InsertItem(int index, ToolBase item)
		{
			if (_owner is UltraToolbarsManager) item.OwnerManager = (UltraToolbarsManager)_owner;
			else item.Parent = _owner;
			base.InsertItem(index, item);
			((_owner as UltraToolbar)?.Manager)?.Rebuild();
		}

		/// <summary>Adds a tool of the kind of the manager's tool with this key.</summary>
		public ToolBase AddTool(string key)
		{
			UltraToolbarsManager manager = (_owner as UltraToolbar)?.Manager ?? (_owner as ToolBase)?.Manager ?? _owner as UltraToolbarsManager;
			ToolBase tool = manager != null && manager.Tools.Exists(key) ? manager.Tools[key].NewInstance(key) : new ButtonTool(key);
			Add(tool);
			return tool;
		}
	}

	public class OptionSet
	{
		private ToolBase _selected;
		internal UltraToolbarsManager Manager;

		public OptionSet(string key) { Key = key; }
		public string Key { get; }
		public bool AllowAllUp { get; set; }

		/// <summary>The checked state button of the set; setting it unchecks the set's other buttons.</summary>
		public ToolBase SelectedTool
		{
			get { return _selected; }
			set
			{
				_selected = value;
				if (Manager == null) return;
				foreach (StateButtonTool tool in Manager.AllTools<StateButtonTool>())
					if (tool.OptionSetKey == Key && tool.Checked != (tool.Key == value?.Key)) tool.Checked = tool.Key == value?.Key;
			}
		}
	}

	/// <summary>
	/// These settings are only stored in this stub: unlike Infragistics, none of them changes how a
	/// toolbar docks, floats, hides, is customized or looks.
	/// </summary>
	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public DefaultableBoolean AllowDockTop { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowHiding { get; set; }
		public DefaultableBoolean Enabled { get; set; }
		public DefaultableBoolean FillEntireRow { get; set; }
		public GrabHandleStyle GrabHandleStyle { get; set; }
		public ToolDisplayStyle ToolDisplayStyle { get; set; }
		public DefaultableBoolean UseLargeImages { get; set; }
	}

	public class UltraToolbar
	{
		private bool _visible = true;
		internal UltraToolbarsManager Manager;
		internal ToolStrip Strip;

		public UltraToolbar(string key) { Key = key; Text = key; Tools = new ToolsCollection(this); }
		public string Key { get; }
		public string Text { get; set; }
		public int DockedColumn { get; set; }
		public int DockedRow { get; set; }
		public Point FloatingLocation { get; set; }
		public Size FloatingSize { get; set; }
		public bool IsMainMenuBar { get; set; }
		public bool ShowInToolbarList { get; set; } = true;
		public ToolsCollection Tools { get; }
		/// <summary>
		/// This stub keeps no inherited tools apart from the toolbar's own, so both properties give
		/// the same list.
		/// </summary>
		public ToolsCollection NonInheritedTools { get { return Tools; } }
		public ToolbarSettings Settings { get; } = new ToolbarSettings();
		public bool Visible { get { return _visible; } set { _visible = value; if (Strip != null) Strip.Visible = value; } }
	}

	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private readonly List<UltraToolbarsDockArea> _areas = new List<UltraToolbarsDockArea>();
		private bool _initializing, _enabled = true;

		public event ToolClickEventHandler ToolClick;

		public UltraToolbarsManager()
		{
			Tools = new ToolsCollection(this);
			Toolbars = new ToolbarsCollection(this);
			OptionSets = new OptionSetsCollection(this);
			MiniToolbar = new UltraToolbar("MiniToolbar") { Manager = this };
		}

		public UltraToolbarsManager(IContainer container) : this() { container?.Add(this); }

		public AppearanceBase Appearance { get; set; } = new Appearance();
		public int DesignerFlags { get; set; }
		public Control DockWithinContainer { get; set; }
		public Type DockWithinContainerBaseType { get; set; }
		public bool LockToolbars { get; set; }
		public UltraToolbar MiniToolbar { get; }
		public OptionSetsCollection OptionSets { get; }
		public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
		public int ShowFullMenusDelay { get; set; }
		public bool ShowQuickCustomizeButton { get; set; }
		/// <summary>
		/// The style is only stored in this stub; strips draw in the plain WinForms style whatever
		/// it says.
		/// </summary>
		public ToolbarStyle Style { get; set; }
		public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
		public ToolbarsCollection Toolbars { get; }
		public ToolsCollection Tools { get; }

		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; foreach (UltraToolbar toolbar in Toolbars) if (toolbar.Strip != null) toolbar.Strip.Enabled = value; }
		}

		void ISupportInitialize.BeginInit() { _initializing = true; }
		void ISupportInitialize.EndInit() { _initializing = false; Rebuild(); }

		internal void Register(UltraToolbarsDockArea area) { _areas.Add(area); Rebuild(); }

		internal void OnToolClick(ToolBase tool)
		{
			if (_enabled) ToolClick?.Invoke(this, new ToolClickEventArgs(tool));
		}

		internal IEnumerable<T> AllTools<T>() where T : ToolBase
		{
			var all = new List<ToolBase>(Tools);
			foreach (UltraToolbar toolbar in Toolbars) all.AddRange(toolbar.Tools);
			for (int i = 0; i < all.Count; i++) if (all[i] is PopupMenuTool) all.AddRange(((PopupMenuTool)all[i]).Tools);
			foreach (ToolBase tool in all) if (tool is T) yield return (T)tool;
		}

		/// <summary>Lays the toolbars out anew as strips in the top dock area.</summary>
		internal void Rebuild()
		{
			// Every toolbar goes to the top dock area, in the order of Toolbars. Unlike
			// Infragistics, this stub ignores the other dock areas, DockedRow, DockedColumn and
			// the floating settings, and no toolbar floats.
			UltraToolbarsDockArea area = _areas.Find(a => a.DockedPosition == DockedPosition.Top);
			if (_initializing || area == null) return;
			foreach (ToolBase tool in Tools) tool.SharedProps.Items.Clear();
			foreach (StateButtonTool tool in AllTools<StateButtonTool>()) tool.Items.Clear();
			area.Controls.Clear();
			int height = 0;
			foreach (UltraToolbar toolbar in Toolbars)
			{
				ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
				strip.Text = toolbar.Text;
				strip.Name = toolbar.Key;
				foreach (ToolBase tool in toolbar.Tools)
				{
					if (tool.InstanceProps.IsFirstInGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
					strip.Items.Add(tool.CreateItem(toolbar.IsMainMenuBar));
				}
				strip.Dock = DockStyle.Top;
				strip.Visible = toolbar.Visible;
				strip.Enabled = _enabled;
				toolbar.Strip = strip;
				area.Controls.Add(strip);
				strip.BringToFront();
				height += toolbar.Visible ? strip.PreferredSize.Height : 0;
			}
			area.Height = height;
		}

		public class ToolbarsCollection : KeyedList<UltraToolbar>
		{
			private readonly UltraToolbarsManager _owner;
			internal ToolbarsCollection(UltraToolbarsManager owner) : base(t => t.Key) { _owner = owner; }
			protected override void InsertItem(int index, UltraToolbar item) { item.Manager = _owner; base.InsertItem(index, item); _owner.Rebuild(); }
		}

		public class OptionSetsCollection : KeyedList<OptionSet>
		{
			private readonly UltraToolbarsManager _owner;
			internal OptionSetsCollection(UltraToolbarsManager owner) : base(o => o.Key) { _owner = owner; }
			protected override void InsertItem(int index, OptionSet item) { item.Manager = _owner; base.InsertItem(index, item); }
		}
	}

	/// <summary>The strip of its form where the manager's toolbars are docked.</summary>
	public class UltraToolbarsDockArea : Panel
	{
		private DockedPosition _position;
		private UltraToolbarsManager _manager;

		public DockedPosition DockedPosition
		{
			get { return _position; }
			set
			{
				_position = value;
				Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return _manager; }
			set { _manager = value; value?.Register(this); }
		}
	}
}
