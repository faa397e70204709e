using System.Windows.Forms;
using Syrinex.Gui.Wizard;
using Syrinex.Gui.Wizard.Controls;
using Syrinex.Gui.Wizard.Resources;

namespace Syrinex.Install.Gui.Pages
{
	/// <summary>
	/// Base of the install wizard's pages: the page's description on top and its controls in panelComponents below.
	/// Title, description and texts come from the control resource that ResourceName names.
	/// </summary>
	public class BasePage : UserControl, IPage
	{
		private InstallUIController _controller;
		protected PageDescription pageDescription;
		protected Panel panelComponents;

		public BasePage()
		{
			InitializeComponent();
		}

		public BasePage(InstallUIController controller) : this()
		{
			_controller = controller;
		}

		public InstallUIController Controller
		{
			get { return _controller; }
		}

		UIController IPage.Controller
		{
			get { return _controller; }
		}

		public string PageTitle
		{
			get { return ControlResource.Title; }
		}

		public UserControl PageControl
		{
			get { return this; }
		}

		/// <summary>
		/// Name of the page's control resource.
		/// </summary>
		protected virtual string ResourceName
		{
			get { return Name; }
		}

		/// <summary>
		/// Read again on each use, so a resource index set after the page was made is the one used.
		/// </summary>
		protected ControlResource ControlResource
		{
			get { return Resource.GetControlResource(ResourceName); }
		}

		/// <summary>
		/// Puts the resource texts on the page's controls; called each time the page loads.
		/// </summary>
		protected virtual void InitializeResources()
		{
			pageDescription.Description = ControlResource.Description;
		}

		public virtual void LoadPage()
		{
			InitializeResources();
		}

		public virtual bool LeavePage()
		{
			return true;
		}

		private void InitializeComponent()
		{
			this.pageDescription = new PageDescription();
			this.panelComponents = new Panel();
			this.SuspendLayout();
			this.pageDescription.Dock = DockStyle.Top;
			this.pageDescription.Name = "pageDescription";
			this.panelComponents.Dock = DockStyle.Fill;
			this.panelComponents.Name = "panelComponents";
			this.Controls.Add(this.panelComponents);
			this.Controls.Add(this.pageDescription);
			this.Name = "BasePage";
			this.ResumeLayout(false);
		}
	}
}
