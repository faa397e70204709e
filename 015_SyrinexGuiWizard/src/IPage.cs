using System.Windows.Forms;

namespace Syrinex.Gui.Wizard
{
    /// <summary>
    /// A single wizard page. It gives the title, the control to display and the controller it
    /// belongs to, and it is told when it is entered and left.
    /// </summary>
    public interface IPage
    {
        string PageTitle { get; }
        UserControl PageControl { get; }
        UIController Controller { get; }
        /// <summary>
        /// Called, when the page was reached and should be active.
        /// </summary>
        void LoadPage();
        /// <summary>
        /// Called, when the user wants to naviagate somewhere and therefore leaves the current page.
        /// </summary>
        /// <returns>'true', if it is ok for leaving the current page, 'false' otherwise.</returns>
        bool LeavePage();
    }
}
