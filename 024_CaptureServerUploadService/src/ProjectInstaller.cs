/*
 * A service installer found by installer tooling through RunInstaller(true). The constructor
 * builds its installers in InitializeComponent, and Dispose releases the components container,
 * when one exists, before the base cleanup.
 */
using System.ComponentModel;
using System.Configuration.Install;

namespace CaptureServerUploadService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

    }
}
