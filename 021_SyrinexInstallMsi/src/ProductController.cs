/*
 * Wraps Windows Installer operations: enumerating products by upgrade code, installing, reading a
 * property from a package file, uninstalling through msiexec, finding the install context and
 * finding component paths. Enumeration hands each product code to FromProductCode, which builds a
 * TorvodexProduct that queries msi.dll for its metadata and drops products whose lookup throws.
 * Install and uninstall cast exit or status codes straight to MsiReturnCodes, so numbers outside
 * the named members can come back. The class has no fields, so its methods share no state and need
 * no call order.
 */
namespace Syrinex.Install.Msi
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using System.Text;
    using Microsoft.Win32;

    /// <summary>
    /// Contains methods needed for managing MSI.
    /// </summary>
    public static class ProductController
    {

        /// <summary>
        /// Find all Products with a given upgrade code
        /// </summary>
        /// <param name="upgradeCodeGuid">Upgrade Code Guid</param>
        /// <returns>List of related TorvodexProducts</returns>
        public static List<TorvodexProduct> FindRelatedTORVODEXProducts(Guid upgradeCodeGuid)
        {
            // Format "B" yields the braced, hyphenated 38-character form, which the string
            // overload passes straight to msi.dll.
            return FindRelatedTORVODEXProducts(upgradeCodeGuid.ToString("B"));
        }

        /// <summary>
        /// Searches the Upgrade Code for a specific list
        /// </summary>
        /// <param name="upgradeCode">MSI stores the product code in the Upgrade Code tables as well</param>
        /// <returns>Return All Product Code associated with the specified UpgradeCode.</returns>
        public static List<TorvodexProduct> FindRelatedTORVODEXProducts(string upgradeCode)
        {
            List<TorvodexProduct> productsList = new List<TorvodexProduct>();
            int index = 0;
            // 39 characters fit a braced product code of 38 characters plus the terminating null
            // that the native call writes.
            int bufferSize = 39;

            StringBuilder productCodeBuffer = new StringBuilder(bufferSize);

            TorvodexProduct product = null;
            string productCode = string.Empty;

            // The first call runs before the loop so that an invalid upgrade code can be reported
            // as an ArgumentException; later calls are not checked for that code.
            MsiReturnCodes returnCode = (MsiReturnCodes)NativeMethods.MsiEnumRelatedProducts(upgradeCode, 0, index, productCodeBuffer);
            if (returnCode == MsiReturnCodes.InvalidParameter)
            {
                throw new ArgumentException("Invalid Upgrade Code was passed in.", "upgradeCode");
            }

            // Any status other than Success ends the loop, so NoMoreItems, other errors and an
            // upgrade code with no products all return the list built so far, which may be empty.
            while (returnCode == MsiReturnCodes.Success)
            {
                productCode = productCodeBuffer.ToString();
                productCodeBuffer = new StringBuilder(bufferSize);

                if (returnCode == MsiReturnCodes.Success)
                {
                    // FromProductCode returns null when any metadata lookup fails, so such
                    // products are left out of the result without an error.
                    product = FromProductCode(productCode);
                    if (product != null)
                    {
                        productsList.Add(product);
                    }
                }

                index++;
                // The index must rise by one from zero between calls for the enumeration to visit
                // each related product.
                returnCode = (MsiReturnCodes)NativeMethods.MsiEnumRelatedProducts(upgradeCode, 0, index, productCodeBuffer);
            }

            return productsList;
        }

        /// <summary>
        /// Installs MSI
        /// </summary>
        /// <param name="packagePath">path to the msi</param>
        /// <param name="cmdLine">contains the command line that needs to be passed to the msi while installation.</param>
        /// <param name="uiLevel">defines the UI level</param>
        /// <returns>MsiReturnCodes</returns>
        public static MsiReturnCodes InstallTorvodexProduct(string packagePath, string cmdLine, UILevel uiLevel)
        {
            // The path is sanitized and marked mandatory before use, and the existence check then
            // runs on the sanitized value.
            packagePath = Syrinex.EvvaDex.ParameterValidator.Sanitize(packagePath, Syrinex.EvvaDex.ParameterInputType.FilePath | Syrinex.EvvaDex.ParameterInputType.Mandatory);
            if (File.Exists(packagePath))
            {
                // An .exe package runs as a normal process from its own folder with cmdLine as its
                // arguments, and the call blocks until that process exits.
                if (packagePath.EndsWith(".exe", StringComparison.CurrentCultureIgnoreCase))
                {
                    ProcessStartInfo info = new ProcessStartInfo(packagePath, cmdLine);
                    info.WorkingDirectory = Path.GetDirectoryName(packagePath);

                    Process p = Process.Start(info);
                    p.WaitForExit();

                    // The exit code is cast directly, so 3010 maps to RebootRequired while unnamed
                    // codes pass through as plain numbers.
                    return (MsiReturnCodes)p.ExitCode;
                }
                else
                {
                    IntPtr old = IntPtr.Zero;

                    // The UI level is set for the process before MsiInstallProduct, so the install
                    // runs at that level; the enum values 2 to 5 are passed as the native level.
                    NativeMethods.MsiSetInternalUI(Convert.ToInt32(uiLevel), ref old);
                    uint result = NativeMethods.MsiInstallProduct(packagePath, cmdLine);
                    NativeMethods.CloseHandle(old);

                    // The native status is returned unchanged; for example, 1603 becomes
                    // InstallFailure.
                    return (MsiReturnCodes)result;
                }
            }
            else
            {
                // A path that fails the existence check throws instead of returning a status.
                throw new ArgumentException("Invalid package path", "packagePath");
            }
        }

        /// <summary>
        /// Gets the property value from the MSI.
        /// Caller of this method  does not have to be in administrator mode.
        /// </summary>
        /// <param name="msiPath">Path to MSI</param>
        /// <param name="propertyName">Property Name which value needs to be queried</param>
        /// <returns>Returns the value of property</returns>
        public static string GetProductProperty(string msiPath, string propertyName)
        {
            IntPtr dbHandle = IntPtr.Zero;
            IntPtr viewHandle = IntPtr.Zero;
            IntPtr recordHandle = IntPtr.Zero;

            uint msiResult = 0;

            // Every native failure in this method throws an ApplicationException with the raw MSI
            // code in its message.
            msiResult = NativeMethods.MsiOpenDatabase(msiPath, IntPtr.Zero, out dbHandle);
            if (msiResult != 0)
            {
                throw new ApplicationException(
                    string.Format(
                    "An error has occured while opening the msi package." +
                    "MSI Error Code:{0}", msiResult));
            }

            // The ? placeholder is bound from a one-field record at execute time, so the property
            // name never becomes part of the SQL text.
            string sql = "SELECT Property, Value FROM Property Where Property=?";

            msiResult = NativeMethods.MsiDatabaseOpenView(dbHandle, sql, out viewHandle);
            if (msiResult != 0)
            {
                throw new ApplicationException(
                    string.Format(
                    "An error has occured while opening the property table." +
                    "MSI Error Code:{0}", msiResult));
            }

            IntPtr parameterHandle = NativeMethods.MsiCreateRecord(1);
            NativeMethods.MsiRecordSetString(parameterHandle, 1, propertyName);
            msiResult = NativeMethods.MsiViewExecute(viewHandle, parameterHandle);
            // The parameter record is closed right after execute, before its result is checked,
            // because the view no longer needs it once the query has run.
            NativeMethods.MsiCloseHandle(parameterHandle);
            if (msiResult != 0)
            {
                throw new ApplicationException(
                    string.Format(
                    "An error has occured while executing the query." +
                    "MSI Error Code:{0}", msiResult));
            }

            // A property that is not in the Property table makes the fetch return NoMoreItems
            // (259) instead of a record, which surfaces as an exception.
            msiResult = NativeMethods.MsiViewFetch(viewHandle, out recordHandle);
            if (msiResult != 0)
            {
                throw new ApplicationException(
                    string.Format(
                    "An error has occured while fetching the results." +
                    "MSI Error Code:{0}", msiResult));
            }

            // We should be on the first and only row now.
            int valueBuffSize = 256;
            // Field 2 is the Value column of the SELECT. The buffer holds 256 characters, and the
            // size argument carries that capacity in and the value's length out.
            StringBuilder valueBuffer = new StringBuilder(valueBuffSize);
            // A value longer than the buffer makes the call return MoreData (234), so a long
            // property value throws instead of being returned.
            msiResult = NativeMethods.MsiRecordGetString(recordHandle, 2, valueBuffer, ref valueBuffSize);
            if (msiResult != 0)
            {
                throw new ApplicationException(
                    string.Format(
                    "An error has occured while reading the column value." +
                    "MSI Error Code:{0}", msiResult));
            }

            // The database, view and record handles are released only after the value has been
            // copied into the managed buffer.
            NativeMethods.MsiCloseHandle(dbHandle);
            NativeMethods.MsiCloseHandle(viewHandle);
            NativeMethods.MsiCloseHandle(recordHandle);

            return valueBuffer.ToString();
        }

        /// <summary>
        /// Uninstall the specified MSI.
        /// User should be in administrator mode
        /// to successfully perform uninstall.
        /// </summary>
        /// <param name="productCode">Product Code of the MSI</param>
        /// <returns>MsiReturnCodes.Sucess or MsiReturnCodes.InstallFailure</returns>
        public static MsiReturnCodes UninstallTorvodexProduct(string productCode)
        {
            // Uses the fully silent /qn option by default.
            return UninstallTorvodexProduct(productCode, "/qn");
        }

        /// <summary>
        /// Uninstall the specified MSI.
        /// User should be in administrator mode
        /// to successfully perform uninstall.
        /// </summary>
        /// <param name="productCode">Product Code of the MSI</param>
        /// <param name="uilevel">Command-line options.</param>
        /// <returns>MsiReturnCodes.Sucess or MsiReturnCodes.InstallFailure</returns>
        public static MsiReturnCodes UninstallTorvodexProduct(string productCode, string uilevel)
        {
            // A product code that doesn't parse as a GUID, braced or not, returns InstallFailure
            // before any process starts.
            if (!Guid.TryParse(productCode, out _))
            {
                return MsiReturnCodes.InstallFailure;
            }

            Process process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();

            startInfo.UseShellExecute = false;
            // msiexec.exe is taken from the system folder rather than found through PATH.
            string msiExecPath = Syrinex.EvvaDex.ParameterValidator.Sanitize((Path.Combine(
                System.Environment.GetFolderPath(Environment.SpecialFolder.System), "msiexec.exe")), Syrinex.EvvaDex.ParameterInputType.FilePath);
            startInfo.FileName = msiExecPath;
            // -X uninstalls the product, uilevel is appended as given, and REBOOT=R suppresses an
            // automatic restart; for example, ({guid}, "/qn") gives "-X {guid} /qn REBOOT=R".
            startInfo.Arguments = "-X " + productCode + " " + uilevel + " REBOOT=R";

            process.StartInfo = startInfo;

            try
            {
                process.Start();

                process.WaitForExit();

                // The msiexec exit code is cast directly, so an uninstall that succeeds but needs
                // a restart comes back as RebootRequired rather than Success.
                return (MsiReturnCodes)process.ExitCode;
            }
            catch (Exception)
            {
                // Any exception while starting or waiting for msiexec is reported as
                // InstallFailure instead of being thrown.
                return MsiReturnCodes.InstallFailure;
            }
        }

        /// <summary>
        /// Determines in which context the product is installed.
        /// </summary>
        /// <param name="productCode">Product Code of the MSI</param>
        /// <returns>Returns the account name or System</returns>
        public static string GetExistingInstallationContext(string productCode)
        {
            // Product keys under UserData are named by the compressed code, so the GUID is
            // converted before the search.
            string compressedProductCode = ComputeCompressedProductCode(productCode);

            RegistryKey localKey = Registry.LocalMachine;
            RegistryKey userDataKey = localKey.OpenSubKey(
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData");
            WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
            bool isSystem = false;
            NTAccount userAcc = null;
            // Each subkey name under UserData is a SID string; each one is translated to an
            // account, and its Products key is searched for the compressed code.
            foreach (string subKeyName in userDataKey.GetSubKeyNames())
            {
                SecurityIdentifier sid = new SecurityIdentifier(subKeyName);
                userAcc = (NTAccount)sid.Translate(typeof(NTAccount));
                string productKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer" +
                    @"\UserData\" + subKeyName + @"\Products";
                RegistryKey productKey = localKey.OpenSubKey(productKeyName);

                if (productKey != null)
                {
                    foreach (string productSubKeyName in productKey.GetSubKeyNames())
                    {
                        if (string.Equals(productSubKeyName, compressedProductCode, StringComparison.OrdinalIgnoreCase))
                        {
                            // Only a match under the well-known LocalSystem SID changes the
                            // result; a match under another SID is not recorded.
                            if (string.Equals(subKeyName, "S-1-5-18", StringComparison.OrdinalIgnoreCase))
                            {
                                isSystem = true;
                            }
                        }
                    }
                }
            }

            // A product registered under LocalSystem returns the literal "System".
            if (isSystem)
            {
                return "System";
            }

            return userAcc.Value;
        }

        /// <summary>
        /// Gets the path of a locally installed component of a product.
        /// </summary>
        /// <param name="productCode">Product Code of the MSI</param>
        /// <param name="componentCode">Component Code</param>
        /// <returns>Returns the path or an empty string</returns>
        public static string GetComponentPath(string productCode, string componentCode)
        {
            int capacity = 512;
            StringBuilder lResult = new StringBuilder(capacity);
            // capacity goes in as the buffer size in characters and comes back as the path length.
            uint res = NativeMethods.MsiGetComponentPath(productCode, componentCode, lResult, ref capacity);
            // Only a return value of 3 yields the path; every other result, including failures,
            // gives an empty string.
            if (res == 3)
            {
                return lResult.ToString();
            }

            return "";
        }

        /// <summary>
        /// Reorders the 32 hex digits of a product GUID into the packed form used for Installer
        /// registry key names. Input with fewer than 32 digits after stripping throws
        /// IndexOutOfRangeException, and letter case is kept as given.
        /// </summary>
        private static string ComputeCompressedProductCode(string productCode)
        {
            StringBuilder sb = new StringBuilder();

            // Removing hyphens and braces lets indexes 0 to 31 address the hex digits directly;
            // for example, {12345678-ABCD-EF01-2345-6789ABCDEF01} becomes
            // 12345678ABCDEF0123456789ABCDEF01.
            productCode = productCode.Replace("-", "");
            productCode = productCode.Replace("{", "");
            productCode = productCode.Replace("}", "");
            char[] productCodeChars = productCode.ToCharArray();
            // Digits 0 to 7 are reversed, so 12345678 becomes 87654321.
            for (int i = 7; i >= 0; i--)
            {
                sb.Append(productCodeChars[i]);
            }

            // Digits 8 to 11 are reversed, so ABCD becomes DCBA.
            for (int j = 11; j >= 8; j--)
            {
                sb.Append(productCodeChars[j]);
            }

            // Digits 12 to 15 are reversed, so EF01 becomes 10FE.
            for (int k = 15; k >= 12; k--)
            {
                sb.Append(productCodeChars[k]);
            }

            // Digits 16 to 31 keep their byte order but swap the two digits within each byte, so
            // 23456789ABCDEF01 becomes 32547698BADCFE10, and the full example gives
            // 87654321DCBA10FE32547698BADCFE10.
            for (int l = 16; l < 32; l += 2)
            {
                sb.Append(productCodeChars[l + 1]);
                sb.Append(productCodeChars[l]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Turns metadata lookup failures into null so that enumeration can skip the product; only
        /// ExternalException is caught, so other exceptions still propagate.
        /// </summary>
        private static TorvodexProduct FromProductCode(string productCode)
        {
            try
            {
                return new TorvodexProduct(productCode);
            }
            catch (ExternalException e)
            {
                // The HResult logged is the MSI status that TorvodexProduct stored as the
                // exception's error code.
                Trace.WriteLine(String.Format("Exception Details:\r\nHResult:{0}\r\n{1}", e.ErrorCode, e));
                return null;
            }
        }
    }
}
