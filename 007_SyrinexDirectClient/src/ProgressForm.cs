/*
 * Shows and hides a single borderless-control progress window: ShowProgressForm closes any open
 * form before creating a new one, and HideProgressForm closes and disposes it. The one open form
 * is kept in a static field.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Syrinex.Direct.Client
{
    /// <summary>
    /// The splash image with a running progress bar, shown while a sign-in or password change
    /// waits for the server. One form at a time.
    /// </summary>
    public class ProgressForm : Form
    {
        /// <summary>
        /// The form now shown, or null; the static methods keep at most one alive.
        /// </summary>
        private static ProgressForm _current;

        private ProgressForm(Image splashImage)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = Application.ProductName;
            // Marquee style animates without any progress value to update.
            var bar = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee };
            Controls.Add(bar);
            if (splashImage != null)
            {
                Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = splashImage, SizeMode = PictureBoxSizeMode.Zoom });
                // Sized to the image plus the bar, for example 400×300 with a 23-pixel bar gives
                // 400×323.
                ClientSize = new Size(splashImage.Width, splashImage.Height + bar.Height);
            }
            else
            {
                // Without an image the window is just a 300-pixel-wide bar.
                ClientSize = new Size(300, bar.Height);
            }
        }

        public static void ShowProgressForm(Image splashImage)
        {
            // Closes any earlier form first, so repeated calls never leave two open.
            HideProgressForm();
            _current = new ProgressForm(splashImage);
            _current.Show();
            // Refresh paints the form at once instead of waiting for the message loop.
            _current.Refresh();
        }

        public static void HideProgressForm()
        {
            // Calling this with no form shown does nothing.
            if (_current != null)
            {
                _current.Close();
                _current.Dispose();
                _current = null;
            }
        }
    }
}
