namespace Syrinex.Install.Gui.Pages
{
	/// <summary>
	/// The wizard's first page: its title and welcome text come from the "WelcomePage" control resource.
	/// </summary>
	public class WelcomePage : BasePage
	{
		public WelcomePage()
		{
		}

		public WelcomePage(InstallUIController controller) : base(controller)
		{
		}

		protected override string ResourceName
		{
			get { return BasePageNames.WelcomePage; }
		}
	}
}
