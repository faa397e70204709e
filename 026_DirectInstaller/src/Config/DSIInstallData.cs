/*
 * Extends the base install data with a single code-signing flag, which defaults to false.
 */
using Syrinex.Install.Gui;
using Syrinex.Install.Msi;

namespace DirectInstaller.Config {
	public class DSIInstallData : InstallData{
		private bool _codeSigning = false;
        public bool CodeSigning { get => _codeSigning; set => _codeSigning = value; }
    }
}
