// Stand-in for ClickOnce (System.Deployment.Application.ApplicationDeployment), which Mono's
// System.Deployment lacks, so a method naming the real type fails to load there. A program run
// here is never network-deployed: IsNetworkDeployed is false and CurrentDeployment throws, as the
// real class does outside a ClickOnce install.
using System;

namespace System.Deployment.Application
{
    internal class InvalidDeploymentException : SystemException
    {
        public InvalidDeploymentException(string message) : base(message) { }
    }

    internal sealed class ApplicationDeployment
    {
        private ApplicationDeployment() { }

        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("The application is not network-deployed."); }
        }

        public Uri UpdateLocation { get { return null; } }
        public Version CurrentVersion { get { return null; } }
    }
}
