using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;

namespace Syrinex.Direct.Gui
{
    /// <summary>
    /// The main window's status bar: its EngineStatus panel shows whether the capture engine can
    /// be reached, with the images set once on the type.
    /// </summary>
    public class CaptureStatusBar : UltraStatusBar
    {
        public static Image Available;
        public static Image Unavailable;

        public UIElementBorderStyle BorderStylePanel { get; set; }

        /// <summary>True after SetStatusAvailable, false after SetStatusUnavailable.</summary>
        public bool EngineAvailable { get; private set; }

        public void SetStatusAvailable()
        {
            SetEngineStatus(true, Available, "Capture Engine available");
        }

        public void SetStatusUnavailable()
        {
            SetEngineStatus(false, Unavailable, "Capture Engine unavailable");
        }

        private void SetEngineStatus(bool available, Image image, string text)
        {
            EngineAvailable = available;
            var panel = Panels["EngineStatus"];
            if (panel == null)
                return;
            if (InvokeRequired)
            {
                Invoke(new System.Action(() => SetEngineStatus(available, image, text)));
                return;
            }
            panel.Image = image;
            panel.Text = panel.ToolTipText = text;
        }
    }
}
