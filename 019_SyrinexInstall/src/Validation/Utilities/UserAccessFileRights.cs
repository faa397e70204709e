/*
 * Collects the access rules on a file or directory that apply to one Windows account, and answers
 * whether that account holds given rights. The constructor keeps each explicit or inherited rule
 * whose SID is the account's user or one of its groups. HasPermission filters only that kept list,
 * and ToString calls it once per distinct FileSystemRights value. The list is filled only at
 * construction, so answers reflect the ACL at that moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;

namespace Syrinex.Install.Validation.Utilities
{
    public class UserAccessFileRights
    {
        private string _path;
        private WindowsIdentity _principal;

        public WindowsIdentity WindowsIdentity { get { return _principal; } }
        public string Path { get { return _path; } }

        private List<FileSystemAccessRule> _rules = new List<FileSystemAccessRule>();

        /// <summary>
        /// Uses WindowsIdentity.GetCurrent, so under impersonation the impersonated account is the
        /// one checked.
        /// </summary>
        public UserAccessFileRights(string path)
            : this(path, WindowsIdentity.GetCurrent())
        {
        }

        public UserAccessFileRights(string path, WindowsIdentity principal)
        {
            _path = path;
            _principal = principal;

            try
            {
                AuthorizationRuleCollection rules = null;
                if (Directory.Exists(_path))
                {
                    // Reads explicit and inherited rules, with identities as SIDs so they compare
                    // directly with the user and group SIDs below.
                    rules = Directory.GetAccessControl(_path, AccessControlSections.Access).GetAccessRules(true, true, typeof(SecurityIdentifier));
                }
                else if (File.Exists(_path))
                {
                    rules = File.GetAccessControl(_path, AccessControlSections.Access).GetAccessRules(true, true, typeof(SecurityIdentifier));
                }
                else
                {
                    throw new Exception("File or Directory does not exist");
                }

                foreach (FileSystemAccessRule rule in rules)
                {
                    //Add Rule if it is for a specific user
                    if (_principal.User.Equals(rule.IdentityReference))
                    {
                        _rules.Add(rule);
                    }
                    else
                    {
                        //Check to see if the rule is for a group that the user belongs to
                        foreach (IdentityReference reference in _principal.Groups)
                        {
                            // Group SIDs from the account's token count too, so a rule granted to
                            // a group is kept as if it were granted to the user.
                            if (reference.Equals(rule.IdentityReference))
                            {
                                _rules.Add(rule);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            
            this.ToString();
        }

        /// <summary>
        /// An Allow rule counts only if it alone holds every requested bit: Read and Write in two separate
        /// Allow rules do not satisfy Read|Write. A Deny rule counts if it holds any requested bit.
        /// </summary>
        public bool HasPermission(FileSystemRights right)
        {
            // Only rules holding every requested bit let the check proceed. For example,
            // Read|Write against a FullControl rule gives (right & FullControl) == right. If no
            // rule qualifies, the method falls through to false.
            List<FileSystemAccessRule> applicableRules = _rules.FindAll(r => (right & r.FileSystemRights) == right);
            if (applicableRules.Count > 0)
            {
                List<FileSystemAccessRule> deniedRules = _rules.FindAll(r => r.AccessControlType == AccessControlType.Deny && (right & r.FileSystemRights) != 0 && r.IsInherited == false);
                List<FileSystemAccessRule> deniedInheritedRules = _rules.FindAll(r => r.AccessControlType == AccessControlType.Deny && (right & r.FileSystemRights) != 0 && r.IsInherited == true);

                List<FileSystemAccessRule> allowRules = applicableRules.FindAll(r => r.AccessControlType == AccessControlType.Allow);
                // Explicit Allow rules holding every requested bit. When one exists, inherited
                // Deny rules alone do not force false.
                List<FileSystemAccessRule> deniedNotInheritedRules = applicableRules.FindAll(r => r.AccessControlType == AccessControlType.Allow && r.IsInherited == false);

                //Check for explicit deny rules
                if (deniedRules.Count > 0 || (deniedInheritedRules.Count > 0 && deniedNotInheritedRules.Count == 0))
                {
                    // An explicit Deny on any requested bit always wins. An inherited Deny wins
                    // only without an explicit full Allow: inherited Deny Write plus explicit
                    // Allow Read|Write gives true for Write.
                    return false;
                }
                else if (allowRules.Count > 0)
                {
                    // A right of 0 matches every rule and no Deny, so it returns true whenever any
                    // Allow rule was kept.
                    return true;
                }
            }

            return false;
        }

        public override string ToString()
        {
            string rights = string.Empty;

            Array values = Enum.GetValues(typeof(FileSystemRights));
            // Aliased names such as ListDirectory and ReadData share a value and each appear in
            // GetValues, so duplicates are dropped before testing.
            List<FileSystemRights> tempList = new List<FileSystemRights>();
            foreach (FileSystemRights right in values)
            {
                if (!tempList.Contains(right))
                {
                    tempList.Add(right);
                }
            }

            foreach (FileSystemRights right in tempList)
            {
                if (HasPermission(right))
                {
                    if (rights.Length > 0)
                    {
                        rights += ", ";
                    }
                    rights += right.ToString();
                }
            }

            return rights;
        }
    }
}
