using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace Syrinex.Direct.DepositGateway.Common
{
    /// <summary>
    /// Utility methods for Deposit Gateway
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// The processing status of date returned from the NextProcessableDate ActiveX
        /// </summary>
		[SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags"), SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
        public enum IVDateStatus : int
        {
            /// <summary>
            /// Values match the status codes returned by the native call; only the first three
            /// carry a usable date.
            /// </summary>
            UnOpened = 0,
            Active = 1,
            Closed = 2,
            Unknown = 3,
            InvalidBank = 4
        }

        public const string CONFIG_EXTENSION = "config";
        public const string MESSAGE_EXTENSION = "message";
        public const string DATA_EXTENSION = "xml";
        public const string DIRECT_CONFIGURATION_FILENAME = "DirectConfiguration.xml";

        [DllImport("control.dll")]
        private static extern UInt16 CtrlRetrieveNextProcessableDate(int hwnd, byte[] pszBank, byte[] pszDate, byte[] pszReturnDate);

        [DllImport("control.dll")]
        private static extern UInt16 CtrlRetrieveNextProcessableDateEx(int hwnd, byte[] pszBank, byte[] pszDate, byte[] pszReturnDate, byte[] pszServer);

        [DllImport("shlwapi")]
        private static extern bool PathCanonicalize(StringBuilder destination, string source);

        /// <summary>
        /// [DepositGatewayService]
        /// This function turns the NextProcessableDate ActiveX functionality into a 
        /// managed code string.
        /// </summary>
        /// <param name="bank">Account bank number</param>
        /// <param name="current">Date</param>
        /// <param name="next">Out named date object representing the next processable 
        /// date based on current date</param>
        /// <returns>integer return status</returns>
        [SecuritySafeCritical]
        public static int GetNextProcessableDate(string bank, DateTime current, out DateTime next)
        {
            byte[] bankBytes = Encoding.ASCII.GetBytes(bank);
            // Sent as eight ASCII digits, month first, for example 03072024 for 7 March 2024.
            byte[] dateBytes = Encoding.ASCII.GetBytes(current.ToString("MMddyyyy"));
            // Ten bytes holds eight date digits plus terminator padding; trailing nulls are
            // trimmed before parsing.
            byte[] dateReturnBytes = new byte[10];
            int Status;

            Status = CtrlRetrieveNextProcessableDate(0, bankBytes, dateBytes, dateReturnBytes);
            next = ParseDateFromIVDate(dateReturnBytes, Status);
            return Status;
        }

        /// <summary>
        /// [DepositGatewayService]
        /// This function turns the NextProcessableDate ActiveX functionality into a 
        /// managed code string.
        /// </summary>
        /// <param name="server">Processing Server</param>
        /// <param name="bank">Account bank number</param>
        /// <param name="current">Date</param>
        /// <param name="next">Out named date object representing the next processable 
        /// date based on current date</param>
        /// <returns>integer return status</returns>
        [SecuritySafeCritical]
        public static int GetNextProcessableDateEx(string server, string bank, DateTime current, out DateTime next)
        {
            byte[] hostBytes = Encoding.ASCII.GetBytes(server);
            byte[] bankBytes = Encoding.ASCII.GetBytes(bank);
            // Receives the returned date; the names here are swapped relative to the non-Ex
            // version, with dateReturnbytes holding the input date.
            byte[] dateBytes = new byte[10];
            byte[] dateReturnbytes = Encoding.ASCII.GetBytes(current.ToString("MMddyyyy"));
            int Status;

            // Argument order is bank, input date, output buffer, then server.
            Status = CtrlRetrieveNextProcessableDateEx(0, bankBytes, dateReturnbytes, dateBytes, hostBytes);

            next = ParseDateFromIVDate(dateBytes, Status);
            return Status;
        }

        private static DateTime ParseDateFromIVDate(byte[] dateBytes, int status)
        {
            // Any other status, including unknown or invalid bank, yields the minimum date instead
            // of parsing the buffer.
            if ((status == (int)IVDateStatus.UnOpened) ||
                (status == (int)IVDateStatus.Active) ||
                (status == (int)IVDateStatus.Closed))
            {
                string dateString = Encoding.ASCII.GetString(dateBytes).TrimEnd('\0');
                // Throws FormatException if the returned buffer is not exactly eight month-first
                // digits after trimming.
                return DateTime.ParseExact(dateString, "MMddyyyy", CultureInfo.InvariantCulture);
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// [DepositGatewayConfig]
        /// [DepositGatewayService] 
        /// [DepositGatewayTransmitter] 
        /// This function builds up the path to the configuration files
        /// </summary>
        /// <param name="baseDir">Base directory of the application NOT config directory</param>
        /// <param name="fileName">File name to process</param>
        /// <returns>string path</returns>
        public static string BuildConfigurationPath(string baseDir, string fileName)
        {
            // Config files sit in a Config folder under the application base, for example
            // base\Config\name.
            return GetCanonicalPath(Path.Combine(baseDir, Path.Combine("Config", fileName)));
        }

        /// <summary>
        /// DepositGatewayInitialization
        /// DepositGatewayService ***DO NOT USE RESCAN***
        /// DepositGatewayUnit Test
        /// 
        /// This function builds up the path to the data files
        /// </summary>
        /// <param name="baseDir">Base directory</param>
        /// <returns>string data path</returns>
        public static string BuildDataPath(string baseDir)
        {
            return GetCanonicalPath(Path.Combine(baseDir, "Data"));
        }

        /// <summary>
        /// DepositGatewayService
        /// DepositGatewayTransmitter
        /// This function builds a full path including file name
        /// </summary>
        /// <param name="baseDir">Base directory</param>
        /// <param name="fileName">File name</param>
        /// <param name="captureServerName">Capture server name</param>
        /// <param name="date">Date of the file</param>
        /// <param name="guid">Guid identifying the file</param>
        /// <returns>string path to data file</returns>
        public static string BuildDataPath(string baseDir, string fileName, string captureServerName, DateTime date, Guid guid)
        {
            // Layout is base\Data\server\yyyyMMdd\guid\fileName, for example
            // base\Data\SRV1\20240307\guid\items.xml.
            return GetCanonicalPath(Path.Combine(baseDir, Path.Combine(Path.Combine("Data", Path.Combine(captureServerName, Path.Combine(date.ToString("yyyyMMdd"), guid.ToString()))), fileName)));
        }

        /// <summary>
        /// DepositGatewayInitialization 
        /// DepositGatewayService 
        /// DepositGatewayConfig 
        /// Code Project Config
        /// 
        /// Builds the path for rescanned images with an included date
        /// </summary>
        /// <param name="baseDir">Base directory</param>
        /// <param name="fileName">File name</param>
        /// <param name="date">Date</param>
        /// <returns>string rescanned image path</returns>
        public static string BuildRescannedImagePath(string baseDir, string fileName, DateTime date)
        {
            // Layout is base\Data\RescannedImages\yyyyMMdd\fileName.
            return GetCanonicalPath(Path.Combine(baseDir, Path.Combine(Path.Combine("Data", "RescannedImages"), Path.Combine(date.ToString("yyyyMMdd"), fileName))));
        }

        /// <summary>
        /// DepositGatewayCodeProject 
        /// DepositGatewayConfig 
        /// DepositGatewayInitialization ** DO NOT USE RESCAN **
        /// DepositGatewayService
        /// DepositGatewayTransmitter
        /// Builds the path for message folder
        /// </summary>
        /// <param name="baseDir">Base directory</param>
        /// <returns>string messages path</returns>
        public static string BuildMessagePath(string baseDir)
        {
            return GetCanonicalPath(Path.Combine(baseDir, "Messages"));
        }

        /// <summary>
        /// DepositGatewayInitialization 
        /// DepositGatewayService *** DO NOT USE RESCAN ***
        /// DepositGatewayTransmitter
        /// 
        /// This method builds the path for a message file  
        /// NOTE : this assumes the message name guid includes the file extension
        /// </summary>
        /// <param name="baseDir">Base directory</param>
        /// <param name="messageGuid">Guid name</param>
        /// <param name="captureServerName">Capture server name</param>
        /// <param name="date">Date</param>
        /// <returns>string messages path</returns>
        public static string BuildMessagePath(string baseDir, Guid messageGuid, string captureServerName, DateTime date)
        {
            // Layout is base\Messages\server\yyyyMMdd\guid.message; the extension is appended
            // here.
            return
                GetCanonicalPath(Path.Combine(baseDir,
                                              Path.Combine(Path.Combine("Messages",
                                                                        Path.Combine(captureServerName, date.ToString("yyyyMMdd"))),
                                                           string.Format(@"{0}.{1}", messageGuid, MESSAGE_EXTENSION))));

        }

        /// <summary>
        /// DepositGatewayService 
        /// DepositGatewayUnit Test
        /// MessageAgent
        /// Builds the out going path for messages
        /// </summary>
        /// <param name="baseDir">Base directory</param>
        /// <param name="captureServerName">Capture server name</param>
        /// <returns>string outgoing message path</returns>
        public static string BuildOutgoingMessagePath(string baseDir, string captureServerName)
        {
            return GetCanonicalPath(Path.Combine(baseDir, Path.Combine("Messages", Path.Combine(captureServerName, "Outgoing"))));
        }

        /// <summary>
        /// 
        /// DepositGatewayService ***DO NOT USE RESCAN ***
        /// DepositGatewayUnitTest
        /// MessageAgent
        /// Builds the out going path for messages
        /// </summary>
        /// <param name="baseDir">Base directory</param>
        /// <param name="fileName">File name</param>
        /// <param name="captureServerName">Capture server name</param>
        /// <returns>string outgoing message path</returns>
        public static string BuildOutgoingMessagePath(string baseDir, string fileName, string captureServerName)
        {
            return GetCanonicalPath(Path.Combine(baseDir, Path.Combine(Path.Combine("Messages", Path.Combine(captureServerName, "Outgoing")), fileName)));
        }

        /// <summary>
        /// UnitTest
        /// DepositGatewayService *** DO NOT USE RESCAN ***
        /// DepositGatewayTransmitter
        /// MessageAgent 
        /// 
        ///  This method builds the path for a message file
        ///  NOTE:  This method assumes the message name guid does not include the extension
        /// </summary>
        /// <param name="baseDir">Base directory</param>
        /// <param name="messageGuid">Guid name</param>
        /// <param name="captureServerName">Capture server name</param>
        /// <returns>string outgoing messages path</returns>
        public static string BuildOutgoingMessagePath(string baseDir, Guid messageGuid, string captureServerName)
        {
            // Appends the message extension and defers to the file name overload, giving
            // base\Messages\server\Outgoing\guid.message.
            return BuildOutgoingMessagePath(baseDir, string.Format(@"{0}.{1}", messageGuid, MESSAGE_EXTENSION), captureServerName);
        }

        /// <summary>
        /// DepositGatewayConfig 
        /// Creates a 1024 char buffer and Canonicalizes the directory.
        /// removes ".., .\, ~"
        /// Basically strips out all relative paths 
        /// </summary>
        /// <param name="path">Non canonical path</param>
        /// <returns>Canonical path</returns>
        [SecuritySafeCritical]
        public static string GetCanonicalPath(string path)
        {
            // Buffer of 1024 characters; on failure the uncombined input path is returned as is.
            StringBuilder normalizedPath = new StringBuilder(1024);
            if (PathCanonicalize(normalizedPath, path))
                return normalizedPath.ToString();
            return path;
        }

        /// <summary>
        /// DepositGatewayTransmitter 
        /// DepositGatewayService *** DO NOT USE RESCAN ***
        /// Utility Date display information
        /// Removes the base directory from the path
        /// </summary>
        /// <param name="baseDir">Base directory</param>
        /// <param name="filePath">File path</param>
        /// <returns>string capture server name</returns>
        public static string GetCaptureServerName(string baseDir, string filePath)
        {
            string directory = null;
            if (IsMessageItem(filePath))
            {
                // Comparison is done in lower case, so the result is lower case as well.
                directory = GetCanonicalPath(filePath).ToLower().Replace(BuildMessagePath(baseDir).ToLower(), string.Empty);
            }
            else
            {
                directory = GetCanonicalPath(filePath).ToLower().Replace(BuildDataPath(baseDir).ToLower(), string.Empty);
            }
            // Takes the first folder after the removed base, skipping the leading separator; for a
            // removed prefix leaving \srv1\20240307\x it returns srv1. Throws if no further
            // separator follows.
            directory = directory.Substring(1, directory.IndexOf(Path.DirectorySeparatorChar, 1) - 1);
            return directory;
        }

        public static string GetImageFilename(Guid captureItemGuid, ImageType imageType)
        {
            // The extension is the enum member name, for example guid.Front for an ImageType
            // member named Front.
            return captureItemGuid.ToString() + "." + imageType.ToString();
        }

        /// <summary>
        /// DepositGatewayTransmitter 
        /// DepositGatewayService *** DO NOT USE RESCAN ***
        /// Determines whether the file is a message or data
        /// </summary>      
        /// <param name="path">File path</param>
        /// <returns>Flag indicating whether message or not</returns>
        public static bool IsMessageItem(string path)
        {
            // Case-insensitive match against the message extension with its dot.
            return Path.GetExtension(path).ToLower() == ".message";
        }

        public static bool IsOutgoingMessage(string path)
        {
            if (IsMessageItem(path))
            {
                // Splits only on the platform separator; a message counts as outgoing when its
                // immediate parent folder is named Outgoing in any case.
                string[] splits = path.Split(Path.DirectorySeparatorChar);
                if (splits.Length > 1 && splits[splits.Length - 2].ToLower() == "outgoing")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the path conatins valid path characters
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool ValidPathCharacters(string path)
        {
            // Null and empty both count as invalid.
            if ((path == null) || (path.Length == 0))
                return false;

            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;

            return true;
        }
    }
}
