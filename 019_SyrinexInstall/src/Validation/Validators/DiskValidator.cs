/*
 * Checks that an account holds given rights on a path by building UserAccessFileRights and calling
 * HasPermission. Success returns true. An unreadable ACL or a missing right throws an Exception
 * with a tab-indented message; for a missing right, the message lists the rights actually held.
 */
using System;
using System.Security;
using System.Security.AccessControl;
using System.IO;
using Syrinex.Install.Validation.Utilities;
using System.Security.Principal;

namespace Syrinex.Install.Validation.Validators
{
    internal class DiskValidator
    {
        #region Internal Methods

        internal static bool ValidateAccess(string path, FileSystemRights filePermissions, WindowsIdentity user)
        {
            UserAccessFileRights uafr = null;
            try
            {
                uafr = new UserAccessFileRights(path, user);
            }
            catch (UnauthorizedAccessException exc)
            {
                // Only UnauthorizedAccessException is translated; the exception for a missing path
                // passes through unchanged.
                throw new Exception("\tError Type: Attribute Access\r\n\tError: Validating user can not read attributes.");
            }

            if (!uafr.HasPermission(filePermissions))
                throw new Exception(string.Format("\tError Type: Directory Access\r\n\tError Description: Directory validation failed for {0} Access\r\n\tPath: {1}\r\n\tActual Permissions: {2}",
                    filePermissions.ToString(), path, uafr.ToString()));
            
            return true;
            
        }

        #endregion
    }
}
