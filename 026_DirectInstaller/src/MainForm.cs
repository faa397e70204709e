/*
 * Hosts the wizard as the main window. It creates a DSIController that uses the form itself as
 * both page provider and navigation provider.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syrinex.Install;
using Syrinex.Install.Gui.Forms;
using Syrinex.Gui.Wizard;

namespace DirectInstaller
{
    public class MainForm : InstallForm
    {
        public MainForm()
        {
            this.InitializeComponent();
        }

        protected override UIController NewUIController()
        {
            // The form is passed twice because it serves as both provider interfaces.
            return new DSIController(this, this);
        }

        /// <summary>
        /// Hides the base property with a typed view. It is null if the base controller is not a
        /// DSIController.
        /// </summary>
        public new DSIController Controller
        {
            get { return base.Controller as DSIController; }
        }

        // The rest is the standard Form code from Microsoft
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }

        private IContainer components = null;
    }
}
