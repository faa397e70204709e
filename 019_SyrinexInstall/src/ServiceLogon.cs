/*
 * Recognizes two built-in service accounts and checks user strings against them without regard to
 * case, using the current culture. Each account has a name used in MSI entries and a name the
 * running service reports. IsValid narrows the check to the one account that matches a
 * ServiceLogons value.
 */
using System;
using System.Collections.Generic;

namespace Syrinex.Install
{
    public static class ServiceLogon
    {
        private static readonly Logon LocalSystem = new Logon(ServiceLogons.LocalSystem, "LocalSystem", "NT Authority\\System");
        private static readonly Logon NetworkService = new Logon(ServiceLogons.NetworkService, "NT Authority\\NetworkService", "NT Authority\\Network Service");
        /// <summary>
        /// Every lookup searches All with Find, and All is filled from this array.
        /// </summary>
        private static readonly Logon[] _all = { LocalSystem, NetworkService };
        private static readonly List<Logon> All = new List<Logon>(_all);

        private class Logon
        {
            public string MSIName { get; set; }
            public string RunningName { get; set; }
            public ServiceLogons ServiceLogon { get; set; }

            private Logon()
            {

            }

            public Logon(ServiceLogons logon, string name) 
                : this(logon, name, name)
            {

            }

            public Logon(ServiceLogons logon, string msiName, string runningName)
            {
                MSIName = msiName;
                RunningName = runningName;
                ServiceLogon = logon;
            }
        }

        public static bool IsValidMSIEntry(string domain, string userName)
        {
            // The parts are joined with a backslash and matched only against MSI names. So "NT
            // Authority" and "NetworkService" pass, while "NT Authority" and "System" fail because
            // that joined text is a running name.
            return IsValidMSIEntry(string.Format("{0}\\{1}", domain, userName));
        }

        public static bool IsValidMSIEntry(string domainedUser)
        {
            return All.Find(l => domainedUser.Equals(l.MSIName, StringComparison.CurrentCultureIgnoreCase)) != null;
        }

        public static bool IsValidRunningName(string s)
        {
            return All.Find(l => s.Equals(l.RunningName, StringComparison.CurrentCultureIgnoreCase)) != null;
        }

        public static bool IsValid(string s, ServiceLogons logonType)
        {
            string domainedName = s;
            // Only the segment after the first backslash is kept for the short comparison, and the
            // unsplit text is still tried as well. For LocalSystem, "LocalSystem" matches the MSI
            // name directly, while "NT Authority\System" matches the running name only through the
            // unsplit text.
            s = s.Contains("\\") ? s.Split('\\')[1] : s;

            Logon l = All.Find(m => m.ServiceLogon == logonType);
            return l.MSIName.Equals(s, StringComparison.CurrentCultureIgnoreCase) || l.RunningName.Equals(s, StringComparison.CurrentCultureIgnoreCase)
                || l.MSIName.Equals(domainedName, StringComparison.CurrentCultureIgnoreCase) || l.RunningName.Equals(domainedName, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
