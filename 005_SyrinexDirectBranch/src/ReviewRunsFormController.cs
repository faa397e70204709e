using System.Windows.Forms;
using Syrinex.Direct.Gui.Controls;
using Syrinex.Direct.Gui.Forms;
using Syrinex.Direct.Utility;
using System.Drawing;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// Controller for the mass capture review form.
    /// </summary>
    public class ReviewRunsFormController : ReviewRunsController
    {
        /// <summary>
        /// Public field so callers can reach the form directly; the base class only holds its
        /// embedded review control.
        /// </summary>
        public CaptureRunCollectionReviewForm ReviewForm;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="form"></param>
        /// <param name="windowTitle"></param>
        /// <param name="windowIcon"></param>
        public ReviewRunsFormController(BranchManager manager, CaptureRunCollectionReviewForm form, string windowTitle, Icon windowIcon)
            : base(manager, form.ReviewControl)
        {
            // The base constructor has already wired the review control by this point, so the form
            // is stored after the search handler is attached.
            this.ReviewForm = form;

            // set window title and icon
            this.ReviewForm.Text = windowTitle;
            this.ReviewForm.Icon = windowIcon;
        }

        /// <summary>
        /// Shows the form as a dialog so that user must close it before
        /// using the form.
        /// </summary>
        /// <returns>The dialog result.</returns>
        public DialogResult Show()
        {
            // Modal, so the call blocks until the user closes the review form.
            return BranchUI.ShowDialog(this.ReviewForm);
        }
    }
}
