/*
 * Checks whether this machine can take the install: administrator rights, Windows version,
 * reporting services, IIS and .NET versions. Each test runs at most once and its status is cached
 * in a dictionary, including a Warning for a test that threw, until ResetStatus clears it.
 * HasFailures and HasWarnings walk the test values and run any not yet cached.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using Microsoft.Win32;

namespace Syrinex.Install
{
    /// <summary>
    /// Results of the environment tests of this machine. Each test runs on first use and is kept until
    /// ResetStatus; a test that throws is a Warning.
    /// </summary>
    public class InstallEnvironment
    {
        /// <summary>
        /// Registry path of the .NET Framework setup keys; the 3.5 and 4 checks append their
        /// version subkey to it.
        /// </summary>
        private const string FrameworkSetupKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\";
        private readonly Dictionary<InstallEnvironmentTest, InstallEnvironmentStatus> _status = new Dictionary<InstallEnvironmentTest, InstallEnvironmentStatus>();

        public InstallEnvironmentStatus this[InstallEnvironmentTest test]
        {
            get { return GetStatus(test); }
        }

        public bool HasFailures
        {
            get { return HasStatus(InstallEnvironmentStatus.Fail); }
        }

        public bool HasWarnings
        {
            get { return HasStatus(InstallEnvironmentStatus.Warning); }
        }

        public InstallEnvironmentStatus GetStatus(InstallEnvironmentTest test)
        {
            InstallEnvironmentStatus status;
            if (!_status.TryGetValue(test, out status))
            {
                try
                {
                    status = RunTest(test);
                }
                catch (Exception ex)
                {
                    InstallLogger.Log(string.Format("Environment test {0} failed: {1}", test, InstallLogger.GetCombinedExceptionMessage(ex)), System.Diagnostics.TraceEventType.Warning);
                    status = InstallEnvironmentStatus.Warning;
                }
                // Cached even when the test threw, so a failing test is not retried until
                // ResetStatus.
                _status[test] = status;
            }
            return status;
        }

        public void ResetStatus()
        {
            _status.Clear();
        }

        private bool HasStatus(InstallEnvironmentStatus status)
        {
            // Returns at the first match, so tests after it in the enum may stay unrun.
            foreach (InstallEnvironmentTest test in Enum.GetValues(typeof(InstallEnvironmentTest)))
            {
                if (GetStatus(test) == status) return true;
            }
            return false;
        }

        private static InstallEnvironmentStatus RunTest(InstallEnvironmentTest test)
        {
            switch (test)
            {
                case InstallEnvironmentTest.UserSupported:
                    // Only a non-administrator fails the install outright; most other tests lower
                    // it to a warning.
                    return PassOr(new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator), InstallEnvironmentStatus.Fail);
                case InstallEnvironmentTest.OSSupported:
                    // Needs a Windows NT platform at version 6.1 or later.
                    return PassOr(Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1), InstallEnvironmentStatus.Warning);
                case InstallEnvironmentTest.ReportingSupported:
                    return PassOr(ReportingServicesInstaller.InstalledInstances.Count > 0, InstallEnvironmentStatus.Warning);
                case InstallEnvironmentTest.ReportServerURL:
                    return PassOr(ReportingServicesInstaller.InstalledInstances.Exists(i => !string.IsNullOrEmpty(i.ReportServerWebServiceUrl)), InstallEnvironmentStatus.Warning);
                case InstallEnvironmentTest.IISSupported:
                    return PassOr(Utility.GetIISVersion().Major >= 7, InstallEnvironmentStatus.Warning);
                case InstallEnvironmentTest.DotNetFrameworkVersion35Supported:
                    // Registry.GetValue returns null when the key is missing and 0 when the value
                    // is missing, so either counts as not installed; only an Install value of 1
                    // passes.
                    return PassOr(Equals(Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + FrameworkSetupKey + "v3.5", "Install", 0), 1), InstallEnvironmentStatus.Warning);
                case InstallEnvironmentTest.DotNetFrameworkVersion40Supported:
                    // Environment.Version is the running runtime's version, so any 4.x runtime
                    // passes.
                    return PassOr(Environment.Version.Major >= 4, InstallEnvironmentStatus.Fail);
                case InstallEnvironmentTest.DotNetFrameworkVersion47Supported:
                case InstallEnvironmentTest.NetFramework:
                    // Both tests share the same 4.7 check.
                    return PassOr(IsFramework47(), InstallEnvironmentStatus.Fail);
                default:
                    // No test tells whether this machine is the master server.
                    return InstallEnvironmentStatus.Warning;
            }
        }

        /// <summary>
        /// .NET Framework 4.7 or later: its setup's Release value (460798), or Mono, which runs the 4.7 profile.
        /// </summary>
        private static bool IsFramework47()
        {
            object release = Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + FrameworkSetupKey + @"v4\Full", "Release", 0);
            // The Release value must be read as a DWORD; a missing key gives null and fails the
            // check unless the process runs on Mono.
            return (release is int && (int)release >= 460798) || Type.GetType("Mono.Runtime") != null;
        }

        private static InstallEnvironmentStatus PassOr(bool passed, InstallEnvironmentStatus otherwise)
        {
            return passed ? InstallEnvironmentStatus.Pass : otherwise;
        }
    }
}
