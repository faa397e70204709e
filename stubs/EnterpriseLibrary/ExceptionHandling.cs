// Stand-in for Enterprise Library's Exception Handling block (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling):
// a policy of the exceptionHandling section logs the exception, then tells the caller to rethrow it or not:
//   <exceptionHandling><exceptionPolicies>
//     <add name="Service" logCategory="General" severity="Error" postHandlingAction="None|NotifyRethrow"/>
//   </exceptionPolicies></exceptionHandling>
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    public static class ExceptionPolicy
    {
        private static ExceptionManager _manager, _default;

        /// <summary>Until a manager is set, the application configuration's policies are used.</summary>
        public static void SetExceptionManager(ExceptionManager exceptionManager, bool throwIfSet = true)
        {
            if (_manager != null && throwIfSet)
                throw new InvalidOperationException("The ExceptionManager is already set.");
            _manager = exceptionManager;
        }

        public static bool HandleException(Exception exceptionToHandle, string policyName)
        {
            return (_manager ?? (_default ?? (_default = new ExceptionPolicyFactory().CreateManager()))).HandleException(exceptionToHandle, policyName);
        }
    }

    public class ExceptionPolicyFactory
    {
        public ExceptionManager CreateManager()
        {
            return new ExceptionManager(new SystemConfigurationSource().GetSection("exceptionHandling"));
        }
    }

    public class ExceptionManager
    {
        private readonly Dictionary<string, XmlElement> _policies = new Dictionary<string, XmlElement>();

        internal ExceptionManager(XmlElement section)
        {
            if (section != null)
                foreach (XmlElement policy in section.SelectNodes("exceptionPolicies/add"))
                    _policies[policy.GetAttribute("name")] = policy;
        }

        /// <summary>Logs the exception to the policy's logCategory, when it names one; true means rethrow.</summary>
        public bool HandleException(Exception exceptionToHandle, string policyName)
        {
            if (exceptionToHandle == null)
                throw new ArgumentNullException(nameof(exceptionToHandle));
            if (!_policies.TryGetValue(policyName, out XmlElement policy))
                throw new ConfigurationErrorsException("The exception policy \"" + policyName + "\" is not configured.");
            if (policy.GetAttribute("logCategory").Length > 0)
                Logger.Write(new LogEntry
                {
                    Message = exceptionToHandle.ToString(),
                    Categories = new[] { policy.GetAttribute("logCategory") },
                    Severity = policy.HasAttribute("severity") ? (TraceEventType)Enum.Parse(typeof(TraceEventType), policy.GetAttribute("severity")) : TraceEventType.Error
                });
            return policy.GetAttribute("postHandlingAction") == "NotifyRethrow";
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.WCF
{
    // 005's Extensions.cs imports this namespace and uses none of its types.
    internal static class NamespaceMarker { }
}
