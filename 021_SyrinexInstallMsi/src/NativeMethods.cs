/*
 * Declares P/Invoke entry points into msi.dll and kernel32 that ProductController and
 * TorvodexProduct call. Each returns the raw Windows Installer status as a uint, which callers
 * cast to MsiReturnCodes or compare with zero. CharSet.Auto binds the Unicode entry points on
 * Windows, so StringBuilder capacities and size arguments are counted in characters. Database
 * reads follow a fixed order: open the database, open a view, execute it, fetch a record, read its
 * fields, then close each handle with MsiCloseHandle.
 */
namespace Syrinex.Install.Msi
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    internal class NativeMethods
    {
        /// <summary>
        /// Called with index values rising from zero. The buffer must hold a braced product code
        /// plus its terminator, and enumeration ends when the status is no longer zero.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiEnumRelatedProducts(
             string upgradeCode,
             int reserved,
             int index,
             [Out] StringBuilder product);

        /// <summary>
        /// len carries the buffer capacity in and the value length out. TorvodexProduct passes 512
        /// and treats any nonzero status as a failure.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiGetProductInfo(
            string productCode,
            string property,
            [Out] StringBuilder valueBuf,
            ref int len);

        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiInstallProduct(string packagePath, string commandLine);

        /// <summary>
        /// The result is an install state rather than a status code. The last argument is the
        /// buffer capacity in characters, passed by reference.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiGetComponentPath(string productCode, string componentCode, [Out] StringBuilder valueBuf, ref int handle);

        /// <summary>
        /// The return value is the previous UI level, not a status, and ProductController ignores
        /// it.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiSetInternalUI(int uiLevel, ref IntPtr handle);

        /// <summary>
        /// GetProductProperty passes IntPtr.Zero as the open mode, and the handle it gets back is
        /// later released with MsiCloseHandle.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiOpenDatabase(string path, IntPtr openMode, out IntPtr database);

        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiDatabaseOpenView(IntPtr database, string query, out IntPtr view);

        /// <summary>
        /// The parameters record supplies, in order, the values for each ? in the query text.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiViewExecute(IntPtr view, IntPtr parameters);

        /// <summary>
        /// Yields one record per call; after the last row the status is NoMoreItems.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiViewFetch(IntPtr view, out IntPtr record);

        /// <summary>
        /// bufferSize goes in as the capacity in characters and comes back as the string length; a
        /// buffer that is too small gives MoreData.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiRecordGetString(IntPtr record, uint field, StringBuilder value, ref int bufferSize);

        /// <summary>
        /// Creates a record with the given number of fields.
        /// </summary>
        /// <param name="fieldCount">Number of fields</param>
        /// <returns>Handle of the record</returns>
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr MsiCreateRecord(uint fieldCount);

        /// <summary>
        /// Sets a string field of a record.
        /// </summary>
        /// <param name="record">Handle of the record</param>
        /// <param name="field">Field number</param>
        /// <param name="value">Value of the field</param>
        /// <returns>Returns a uint</returns>
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiRecordSetString(IntPtr record, uint field, string value);

        /// <summary>
        /// Closes an MSI handle.
        /// </summary>
        /// <param name="handle">Handle to close</param>
        /// <returns>Returns a uint</returns>
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiCloseHandle(IntPtr handle);

        /// <summary>
        /// Closes kernel object handles; MSI handles are closed separately with MsiCloseHandle.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint CloseHandle(IntPtr handleObject);
    }
}
