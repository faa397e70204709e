using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Ionic.Zip;

namespace Syrinex.Install
{
    public static class FileSystemOperator
    {
        public static bool IsFolder(string path)
        {
            var dirInfo = new DirectoryInfo(path);    
            
            return dirInfo.Exists;
        }

        // Copies all cab files and SQL scripts to the target location
        public static void CopyFolders(DirectoryInfo sourceInfo, DirectoryInfo targetInfo, bool overwrite)
        {
            if (!Directory.Exists(targetInfo.FullName))
                Directory.CreateDirectory(targetInfo.FullName);

            // Only the top-level files of each folder are copied here; subfolders are handled
            // below by recursion, and a directory tree of any depth is copied this way.
            foreach (FileInfo file in sourceInfo.GetFiles())
            {
                var destPath = Path.Combine(targetInfo.ToString(), file.Name);

                if (overwrite)
                {
                    // If file exists, it is overwritten.
                    file.CopyTo(destPath, true);
                    System.Diagnostics.Trace.WriteLine(String.Format("Copied '{0}' to '{1}'", file.FullName, destPath), "Debug");
                }
                else if (!File.Exists(destPath))
                {
                    // Otherwise only non-existing files are copied                                            
                    file.CopyTo(destPath);
                    System.Diagnostics.Trace.WriteLine(String.Format("Copied '{0}' to '{1}'", file.FullName, destPath),"Debug");
                }               
            }

            foreach (DirectoryInfo sourceSubdir in sourceInfo.GetDirectories())
            {
                // CreateSubdirectory does nothing if the folder already exists, so copying into an
                // existing tree works.
                DirectoryInfo targetSubir = targetInfo.CreateSubdirectory(sourceSubdir.Name);
                CopyFolders(sourceSubdir, targetSubir, overwrite);
            }
        }

        public static FileSystemStatus DeleteDirectory(string folderPath)
        {
            FileSystemStatus retVal;
            
            // A missing folder counts as Failed, not as already deleted.
            if (Directory.Exists(folderPath))
            {
                var directories = Directory.GetDirectories(folderPath);
                retVal = FileSystemStatus.Success;

                foreach (var directory in directories)
                {
                    var status = DeleteDirectory(directory);
                    UpdateOverallStatus(ref retVal, status);
                }

                var files = Directory.GetFiles(folderPath);

                foreach (var file in files)
                {
                    var status = DeleteFile(file);
                    UpdateOverallStatus(ref retVal, status);
                }

                try
                {
                    Directory.Delete(folderPath);

                    // This overwrites any Failed or Delayed result from the children.
                    // Directory.Delete only succeeds on an empty folder, so reaching here implies
                    // every child was removed.
                    retVal = FileSystemStatus.Success;
                }
                catch
                {                   
                    // When the folder cannot be deleted now, it is queued for deletion at reboot,
                    // and the result reports that as Delayed.
                    retVal = DeleteDelayed(folderPath);
                }
            }
            else
            {
                return FileSystemStatus.Failed;
            }

            return retVal;
        }

        public static FileSystemStatus DeleteFile(string fileName)
        {
            FileSystemStatus retVal;
                      
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                    retVal = FileSystemStatus.Success;
                }
                else
                    retVal = FileSystemStatus.Failed;
            }
            catch
            {
                retVal = DeleteDelayed(fileName);
            }

            return retVal;
        }

        public static void AddDirectorySecurity(string directoryName, string Account, FileSystemRights Rights, InheritanceFlags Inheritance, PropagationFlags Propogation, AccessControlType ControlType)
        {
            InstallLogger.Log(string.Format("Adding permissions for directory: {0}.  User: {1}, Permissions: {2}", directoryName, Account, Rights), System.Diagnostics.TraceEventType.Information);
            
            try
            {
                // Reorder the ACLs to be in canonical order.  This must be
                // done since SetAccessControl, which will be called in
                // a later step, will throw an exception if the ACL is not
                // in canonical order. 
                CanonicalizeDacl(directoryName);

                // Create a new DirectoryInfo object.
                var dInfo = new DirectoryInfo(directoryName);

                // Get a DirectorySecurity object that represents the 
                // current security settings.
                var dSecurity = dInfo.GetAccessControl();

                // Inherited rules are included. Matching uses account names, compared
                // case-insensitively.
                var rules = dSecurity.GetAccessRules(true, true, typeof(NTAccount));
                var acctName = Account.ToLower();
                foreach (FileSystemAccessRule rule in rules)
                {

                    var ident = rule.IdentityReference.Value.ToLower();
                    // The rule is skipped when the account, or one of its groups, already holds
                    // every requested right. The access control type is not checked, so a matching
                    // Deny rule also causes a skip.
                    if (ident == acctName || Utility.GetGroupsForUser(acctName).Contains(ident))
                    {
                        if ((rule.FileSystemRights & Rights) == Rights)
                        {                            
                            return;
                        }
                    }
                }
                
                // Add the FileSystemAccessRule to the security settings.
                dSecurity.AddAccessRule(new FileSystemAccessRule(Account, Rights, Inheritance, Propogation, ControlType));

                // Set the new access settings.
                dInfo.SetAccessControl(dSecurity);
            }
            catch (Exception ex)
            {
                InstallLogger.Log(
                    string.Format(
                        "An error occured while settings permissions for directory {0}, user {1}. The installation will continue, but you may need to verify the permissions on the specified folder. Details: {2}",
                                  directoryName, Account,
                                  InstallLogger.GetCombinedExceptionMessage(ex)), System.Diagnostics.TraceEventType.Warning);

                throw;
            }
        }

        public static void CanonicalizeDacl(string directoryName)
        {
            try
            {
                // Create a new DirectoryInfo object.
                var dInfo = new DirectoryInfo(directoryName);

                // Get a DirectorySecurity object that represents the 
                // current security settings.
                var dSecurity = dInfo.GetAccessControl(AccessControlSections.Access);
            
                if (CanonicalizeDacl(dSecurity))
                {
                    // Set the new access settings.
                    dInfo.SetAccessControl(dSecurity);
                    InstallLogger.Log(string.Format("Permissions successfully updated in correct canonical order for directory {0}.", directoryName), System.Diagnostics.TraceEventType.Information);
                }
            }
            catch (Exception ex)
            {
                // The reorder is best effort: a failure is logged and AddDirectorySecurity still
                // tries to add the rule.
                InstallLogger.Log(
                    string.Format(
                        "An error occured while reordering permissions into correct canonical order for directory {0}. Details: {1}",
                                  directoryName,
                                  InstallLogger.GetCombinedExceptionMessage(ex)), System.Diagnostics.TraceEventType.Warning);                
            }
        }

        /// <summary>
        /// ACLs are required to be in a canonical order, where "allow" ACEs are
        /// placed explicitly before "deny" ACEs at each ACL level. This
        /// function reorders all "allow" ACEs to appear before all "deny"
        /// ACEs.  
        /// </summary>
        public static bool CanonicalizeDacl(NativeObjectSecurity objectSecurity)
        {
            if (objectSecurity == null)
            {
                throw new ArgumentNullException("objectSecurity");
            }

            if (objectSecurity.AreAccessRulesCanonical)
            {
                // The DACL is already in canonical order, so there is no
                // need to reorder the ACEs and we will return false to
                // indicate no change is being made to the underlying object
                return false;
            }

            // The DACL is not in canonical order, so we must reorder it

            InstallLogger.Log("Reording folder permissions into correct canonical order.",System.Diagnostics.TraceEventType.Information);
            
            // Collect the ACEs in the correct order
            var rawSd = new RawSecurityDescriptor(objectSecurity.GetSecurityDescriptorSddlForm(AccessControlSections.Access));

            var implicitDenyDacl = new List<CommonAce>();
            var implicitDenyObjectDacl = new List<CommonAce>();
            var inheritedDacl = new List<CommonAce>();
            var implicitAllowDacl = new List<CommonAce>();
            var implicitAllowObjectDacl = new List<CommonAce>();
            var enumerator = rawSd.DiscretionaryAcl.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var ace = (CommonAce)enumerator.Current;

                // We can't reorder an inherited ACL because of our
                // inheritance rules
                if ((ace.AceFlags & AceFlags.Inherited) == AceFlags.Inherited)
                {
                    inheritedDacl.Add(ace);
                    continue;
                }

                switch (ace.AceType)
                {
                    case AceType.AccessAllowed:
                        implicitAllowDacl.Add(ace);
                        break;
                    case AceType.AccessDenied:
                        implicitDenyDacl.Add(ace);
                        break;
                    case AceType.AccessAllowedObject:
                        implicitAllowObjectDacl.Add(ace);
                        break;
                    case AceType.AccessDeniedObject:
                        implicitDenyObjectDacl.Add(ace);
                        break;
                    // ACEs of any other type are dropped here. The count check below then prevents
                    // the reduced list from being written back.
                    default:
                        break;
                }
            }

            // Order the DACL the right way
            int aceIndex = 0;
            var newDacl = new RawAcl(rawSd.DiscretionaryAcl.Revision,rawSd.DiscretionaryAcl.Count);
            // The final order is explicit deny, explicit object deny, explicit allow, explicit
            // object allow, then inherited. aceIndex counts the inserted ACEs.
            implicitDenyDacl.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            implicitDenyObjectDacl.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            implicitAllowDacl.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            implicitAllowObjectDacl.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            inheritedDacl.ForEach(x => newDacl.InsertAce(aceIndex++, x));

            // Verify we haven't lost an ACE for some reason
            if (aceIndex != rawSd.DiscretionaryAcl.Count)
            {
                // We are missing an ACE, so return false
                InstallLogger.Log("Permissions could not be reordered since it would potentially result in a loss of information", System.Diagnostics.TraceEventType.Information);
                return false;
            }

            // Replace the DACL
            rawSd.DiscretionaryAcl = newDacl;

            // Save the updated descriptor back to the input object
            objectSecurity.SetSecurityDescriptorSddlForm(rawSd.GetSddlForm(AccessControlSections.Access), AccessControlSections.Access);

            // Return true to indicate that we have made changes to the
            // underlying security object
            return true;
        }

        // Add a file to zip. If archivePath is null then file is placed at root of zip archive.
        public static bool AddFileToZip(string archivePath, string filePath, ref ZipFile zipFile)
        {
            try
            {
                var fileInfo = new FileInfo(filePath);

                if (!fileInfo.Exists) throw new ArgumentException("File does not exist");

                // Open file for reading
                var fileStream =
                    new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);

                // Create new entry for file (replaces entry for existing files)
                zipFile.UpdateEntry(Path.Combine(archivePath ?? string.Empty, fileInfo.Name), fileStream);
                return true;
            }
            catch (Exception ex)
            {
                InstallLogger.Log(String.Format("Unable to add file to zip archive. File: {0}. Exception: {1}", filePath, ex.Message)
                    , System.Diagnostics.TraceEventType.Error);
            }
            return false;
        }

        // Add a folder and its content to zip. If archivePath is null then file is placed at root of zip archive.
        public static bool AddFolderToZip(string archivePath, string folderPath, ref ZipFile zipFile)
        {
            try
            {
                bool success = true;
                var dirInfo = new DirectoryInfo(folderPath);

                if (!dirInfo.Exists) throw new ArgumentException("Folder does not exist");

                // Get all files in folder and all sub-folders
                var subDirs = dirInfo.GetDirectories();
                var files = dirInfo.GetFiles();

                foreach (var subDir in subDirs)
                {
                    // The sub-folder becomes a level of its own under archivePath: "a" and "b" give
                    // a/b in the archive, and a null path gives just "b".
                    if (!AddFolderToZip(Path.Combine(archivePath ?? string.Empty, subDir.Name), subDir.FullName, ref zipFile)) success = false;
                }
                foreach (var file in files)
                {
                    // Failures are collected and processing continues, so one bad file leaves the
                    // others in the archive but makes the result false.
                    if (!AddFileToZip(archivePath, file.FullName, ref zipFile)) success = false;
                }

                return success;
                
            }
            catch (Exception ex)
            {
                InstallLogger.Log(String.Format("Unable to add folder to zip archive. Folder: {0}. Exception: {1}", folderPath, InstallLogger.GetCombinedExceptionMessage(ex))
                    , System.Diagnostics.TraceEventType.Error);
            }
            return false;
        }

        // Replaces a file in a zip archive. archiveFileName specifies the full path including the file name in the archive.
        public static bool ReplaceFileInZip(ZipSettings.ReplaceFile replaceZipFile, ref ZipFile zipFile)
        {
            try
            {
                if (File.Exists(replaceZipFile.FilePath))
                {
                    // Open file for reading
                    var fileStream =
                        new FileStream(replaceZipFile.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);

                    // Create new entry for file (replaces entry for existing files)
                    zipFile.UpdateEntry(Path.Combine(replaceZipFile.ArchivePath ?? string.Empty, replaceZipFile.ArchiveFileName), fileStream);
                    return true;
                }
                else
                {
                    InstallLogger.Log("Unable to find ZipSettings.ReplaceFile: " + replaceZipFile.FilePath
                        , System.Diagnostics.TraceEventType.Error);
                }
            }
            catch (Exception ex)
            {
                InstallLogger.Log("Unable to replace folder in zip archive: " + replaceZipFile.ArchiveFileName + ". " + ex.Message
                    , System.Diagnostics.TraceEventType.Error);
            }
            return false;
        }

        private static FileSystemStatus DeleteDelayed(string path)
        {
            // A null destination with the delay flag asks Windows to delete the path on the next
            // reboot, which normally needs administrator rights.
            bool deleted = NativeMethods.MoveFileEx(
                 path,
                 null,
                 NativeMethods.MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);

            if (deleted)
                return FileSystemStatus.Delayed;
            else
                return FileSystemStatus.Failed;
        }

        /// <summary>
        /// Failed always wins, then Delayed. Success never downgrades an earlier result.
        /// </summary>
        private static void UpdateOverallStatus(ref FileSystemStatus overallStatus, FileSystemStatus currentStatus)
        {
            if ((currentStatus == FileSystemStatus.Failed) || (overallStatus == FileSystemStatus.Failed))
            {
                overallStatus = FileSystemStatus.Failed;
            }
            else if (currentStatus == FileSystemStatus.Delayed)
            {
                overallStatus = FileSystemStatus.Delayed;
            }
        }
    }
}
