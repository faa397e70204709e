using System.Windows.Forms;

namespace CaptureServerUploadService
{
    /// <summary>
    /// The window whose message pump the service runs (Application.Run); it is never shown, and
    /// Application.Exit in OnStop closes it.
    /// </summary>
    public class HiddenForm : Form
    {
        public HiddenForm()
        {
            ShowInTaskbar = false;
            Text = "CaptureServerUploadService";
        }

        protected override void SetVisibleCore(bool value)
        {
            if (!IsHandleCreated)
                CreateHandle();
            base.SetVisibleCore(false);
        }
    }
}
