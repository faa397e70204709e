/*
 * Describes an executable with its directory and arguments. The constructor gives empty strings,
 * no action and no install sequence, and sets Upgrade and WaitForExit to true, so XML that leaves
 * them out keeps these defaults. Component.GetExecutableActions selects entries by
 * InstallSequence.
 */
using System;

namespace Syrinex.Install
{
    public class ExecutableAction
    {
        public ExecutableAction()
        {
            this.ExecutableName = string.Empty;
            this.ExecutableDirectory = string.Empty;
            this.Description = string.Empty;
            this.Arguments = string.Empty;
            this.Action = AppPoolOrServiceActions.None;
            this.InstallSequence = InstallSequence.None;
            this.Upgrade = true;
            this.WaitForExit = true;
        }

        public string ExecutableName { get; set; }

        public string ExecutableDirectory { get; set; }

        public string Description { get; set; }

        public string Arguments { get; set; }
        
        public AppPoolOrServiceActions Action { get; set; }
        
        public InstallSequence InstallSequence { get; set; }
        
        public bool Upgrade { get; set; }

        public bool WaitForExit { get; set; }
    }
}
