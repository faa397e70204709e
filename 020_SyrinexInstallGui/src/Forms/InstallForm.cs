/*
 * Hosts the install wizard's pages and turns its buttons into controller calls. The form passes
 * itself to InstallUIController as both page provider and navigation provider, so the controller
 * puts in each page through SetPage and toggles buttons through the INavigationProvider methods.
 * Loading sets the window title and then moves to the first page. Next first asks the current page
 * whether it may be left, then moves on, and closes the window when moving leaves the same page
 * current.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Syrinex.Gui.Wizard;
using Syrinex.Gui.Wizard.Resources;
using Syrinex.Install.Gui.Pages;
using WizardSettings = Syrinex.Gui.Wizard.GlobalSettings;

namespace Syrinex.Install.Gui.Forms
{
	/// <summary>
	/// The wizard window: it shows the controller's pages under a header with the section title, and its Back, Next and
	/// Cancel buttons drive the controller. Next on the last page closes the window. The window title and the cancel
	/// question come from the "GlobalSettings" control resource (keys in Syrinex.Gui.Wizard.GlobalSettings).
	/// </summary>
	public class InstallForm : Form, IPageProvider, INavigationProvider
	{
		/// <summary>
		/// Created lazily by the Controller property, so a subclass's NewUIController override is
		/// used.
		/// </summary>
		private UIController _controller;
		private Label labelSection;
		private Panel panelPage;
		private Button buttonBack;
		private Button buttonNext;
		private Button buttonCancel;

		public InstallForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The wizard's controller, made by NewUIController on first use.
		/// </summary>
		protected UIController Controller
		{
			get
			{
				if (_controller == null) _controller = NewUIController();
				return _controller;
			}
		}

		protected virtual UIController NewUIController()
		{
			// The form is both arguments, so the controller's page and button calls come back to
			// this form.
			return new InstallUIController(this, this);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ControlResource settings = Resource.GetControlResource("GlobalSettings");
			// A missing resource value yields null, which keeps the title set in
			// InitializeComponent.
			Text = settings[WizardSettings.WindowTitle] ?? Text;
			// The first MoveNext shows the first page through SetPage; before it no page is
			// current.
			Controller.MoveNext();
		}

		#region IPageProvider

		public string SectionTitle
		{
			get { return labelSection.Text; }
			set { labelSection.Text = value; }
		}

		public void SetPage(IPage page)
		{
			// Only one page is ever in the panel: the previous page's control is removed before
			// the new one is added.
			panelPage.Controls.Clear();
			page.PageControl.Dock = DockStyle.Fill;
			panelPage.Controls.Add(page.PageControl);
			// Each page starts with Next and Back enabled; the page changes them while it loads.
			SetButtonEnabled(NavigationButtons.Next, true);
			SetButtonEnabled(NavigationButtons.Back, true);
			// The page type decides the caption, so the last page shows Finish without the
			// controller asking for it.
			SetButtonLabel(NavigationButtons.Next, page is FinishPage ? "Finish" : "Next");
		}

		#endregion

		#region INavigationProvider

		public void SetButtonEnabled(NavigationButtons button, bool enabled)
		{
			Button b = GetButton(button);
			if (b != null) b.Enabled = enabled;
		}

		public void SetButtonVisible(NavigationButtons button, bool visible)
		{
			Button b = GetButton(button);
			if (b != null) b.Visible = visible;
		}

		public void SetButtonLabel(NavigationButtons button, string label)
		{
			Button b = GetButton(button);
			if (b != null) b.Text = label;
		}

		public void SetButtonFocus(NavigationButtons button)
		{
			Button b = GetButton(button);
			if (b != null) b.Focus();
		}

		/// <summary>
		/// Back and Previous share one button, as do Cancel and Exit; any other value yields null,
		/// which the setters above ignore.
		/// </summary>
		private Button GetButton(NavigationButtons button)
		{
			switch (button)
			{
				case NavigationButtons.Next: return buttonNext;
				case NavigationButtons.Back:
				case NavigationButtons.Previous: return buttonBack;
				case NavigationButtons.Cancel:
				case NavigationButtons.Exit: return buttonCancel;
				default: return null;
			}
		}

		#endregion

		private void buttonNext_Click(object sender, EventArgs e)
		{
			IPage page = Controller.CurrentPage;
			// A page that refuses to be left, for example because of invalid input, keeps the
			// wizard where it is.
			if (!page.LeavePage()) return;
			Controller.MoveNext();
			// When MoveNext leaves the same page current, as it does on the last page, Next works
			// as Finish and closes the window.
			if (Controller.CurrentPage == page) Close();
		}

		private void buttonBack_Click(object sender, EventArgs e)
		{
			Controller.MoveBack();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			ControlResource settings = Resource.GetControlResource("GlobalSettings");
			// Each text falls back when the resource has no value: the question to a fixed English
			// text, the caption to the window title.
			if (MessageBox.Show(settings[WizardSettings.CancelMessageText] ?? "Cancel the installation?", settings[WizardSettings.CancelMessageTitle] ?? Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				Close();
			}
		}

		/// <summary>
		/// Controls added later are docked first, so labelSection takes the top and the button
		/// strip the bottom, and panelPage fills what remains. The right-to-left flow puts Cancel
		/// at the far right, then Next, then Back.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelSection = new Label();
			this.panelPage = new Panel();
			this.buttonBack = new Button();
			this.buttonNext = new Button();
			this.buttonCancel = new Button();
			FlowLayoutPanel panelButtons = new FlowLayoutPanel();
			this.SuspendLayout();
			this.labelSection.Name = "labelSection";
			this.labelSection.Dock = DockStyle.Top;
			this.labelSection.Height = 40;
			this.labelSection.Padding = new Padding(10, 0, 0, 0);
			this.labelSection.TextAlign = ContentAlignment.MiddleLeft;
			this.labelSection.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
			this.labelSection.BackColor = Color.White;
			this.panelPage.Dock = DockStyle.Fill;
			this.panelPage.Padding = new Padding(6);
			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.FlowDirection = FlowDirection.RightToLeft;
			panelButtons.Height = 36;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Text = "Next";
			this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Text = "Back";
			this.buttonBack.Click += new EventHandler(this.buttonBack_Click);
			panelButtons.Controls.AddRange(new Control[] { this.buttonCancel, this.buttonNext, this.buttonBack });
			this.Controls.Add(this.panelPage);
			this.Controls.Add(panelButtons);
			this.Controls.Add(this.labelSection);
			this.ClientSize = new Size(560, 420);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Name = "InstallForm";
			this.ResumeLayout(false);
		}
	}
}
