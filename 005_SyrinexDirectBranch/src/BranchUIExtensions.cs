using Syrinex.Direct.Gui.Forms;
using System.Windows.Forms;

namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// Contains some static extension methods for the Form class.
    /// </summary>
    public static class BranchUIExtensions
    {
        /// <summary>
        /// Sets the display properties for a <see cref="CaptureRunCollectionForm"/>.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <param name="props">The properties.</param>
        public static void SetDisplayProperties(this CaptureRunCollectionForm form, CaptureFormDisplayProperties props)
        {
            // The Form overload runs first so it sets the shared title, icon and style settings
            // before the size is applied.
            SetDisplayProperties((Form)form, props);

            // set dimensions
            form.Size = new System.Drawing.Size(props.Width, props.Height);
        }

        /// <summary>
        /// Sets the display properties for the form.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="props"></param>
        public static void SetDisplayProperties(this Form form, CaptureFormDisplayProperties props)
        {
            // set window title
            if (!string.IsNullOrEmpty(props.FormTitle))
            {
                // An empty or null title keeps the form's existing text.
                form.Text = props.FormTitle;
            }

            // set window icon
            if (props.FormIcon != null)
            {
                form.Icon = props.FormIcon;
            }

            // set style
            form.ShowInTaskbar = props.ShowCaptureDialogInTaskbar;
            // Hiding the control box also hides the minimize and maximize buttons, whatever is set
            // below.
            form.ControlBox = props.ShowControlBox;

            bool showMaxMin = true;
            // Minimize and maximize are shown only if resizing is allowed and both are requested.
            if ((!props.AllowResizeCaptureForm) || (!props.ShowMinimizeMaxamize))
            {
                showMaxMin = false;
            }

            form.MinimizeBox = form.MaximizeBox = showMaxMin;

            // Plain forms get only the standard Form settings; resize and initial-maximized state
            // exist only on FormWithDisplayProperties.
            if (form is FormWithDisplayProperties)
            {
                (form as FormWithDisplayProperties).AllowResizeCaptureForm = props.AllowResizeCaptureForm;
                (form as FormWithDisplayProperties).InitialStateAsMaximized = props.InitialStateAsMaximized;
            }
        }

        /// <summary>
        /// Sets the display properties for a <see cref="CaptureItemCollectionForm"/>.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <param name="props">The properties.</param>
        public static void SetDisplayProperties(this CaptureItemCollectionForm form, CaptureFormDisplayProperties props)
        {
            // The base Form settings are applied before the item-specific ones.
            SetDisplayProperties((Form)form, props);

            // set display settings for the item collection control            
            form.ItemsControl.DefaultImageFormat = form.ImageFormat = props.DefaultImageFormat;
            form.ShowFilterDropDown = props.ShowItemFilter;
            form.ItemsControl.ItemFilterDropDownWidth = props.ItemFilterDropDownWidth;

            // auto-hide
            form.ItemsControl.AllowItemControlAutoHide = props.AllowImageControlAutoHide;
        }
    }
}
