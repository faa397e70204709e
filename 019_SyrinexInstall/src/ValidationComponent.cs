/*
 * Runs one installation check chosen by Type: a SQL connection, directory rights, an HTTP address,
 * HTTP on the local machine, TCP reachability or a running Windows service. Its inputs come from
 * named ValidationParameters, and the probe itself is done by a lazily created
 * InstallationValidator. Validate clears _message, dispatches to the matching check and logs any
 * exception that escapes it. SetMessage then puts the accessed parameters in front of whatever
 * failure text the LogError helpers appended, and Error is set to the opposite of the result.
 * Parameter text passes through ResolveParameter, which replaces {...} encodings using
 * UpgradeLogicController, other local parameters or the install location.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Net;
using System.ServiceProcess;
using Syrinex.Install.Validation;
using System.Security.AccessControl;
using System.Management.Instrumentation;

namespace Syrinex.Install
{
    public class ValidationComponent
    {
        /// <summary>
        /// FileSystemTask has no case in Validate, so it reaches the default branch; that exception
        /// is caught there and the result stays false.
        /// </summary>
        public enum ValidationType
        {
            HTTP,
            Disk,
            TCP,
            DB,
            Service,
            FileSystemTask,
            HttpSelfCheck
        }

        private InstallationValidator _validator = null;
        private string _message = string.Empty;

        /// <summary>
        /// Members become lookup names through ToString, so ConnectionString looks for a parameter
        /// named "ConnectionString".
        /// </summary>
        public enum ValidationParameterNames
        {
            Address,
            Path,
            AccessPermission,
            Server,
            Port,
            ConnectionString,
            ServiceName,
            ValidateTier
        }

        /// <summary>
        /// This constructor does not create ValidationParameters, so the list must be assigned
        /// before Validate, whose SetMessage step enumerates it.
        /// </summary>
        public ValidationComponent(string name, ValidationType type)
        {
            Name = name;
            Type = type;
        }

        /// <summary>
        /// The validator is created on first use and then kept, so credentials given through
        /// SetCredentials stay with the instance that later checks use.
        /// </summary>
        private InstallationValidator Validator
        {
            get
            {
                if (_validator == null)
                {
                    _validator = new InstallationValidator();
                }

                return _validator;
            }
        }

        public string Name
        {
            get;
            set;
        }

        public ValidationType Type
        {
            get;
            set;
        }

        public List<ValidationParameter> ValidationParameters
        {
            get;
            set;
        }

        public InstallComponent InstallComponent
        {
            get;
            set;
        }

        public string InstallLocation
        {
            get
            {
                if (InstallComponent != null)
                {
                    return InstallComponent.MsiProduct.InstallLocation;
                }
                return string.Empty;
            }
        }

        public string Message
        {
            get
            {
                return _message;
            }
        }

        public bool Error { get; set; }

        public ValidationComponent()
        {
            ValidationParameters = new List<ValidationParameter>();
        }

        /// <summary>
        /// Forwards the values reordered as username, domain, password; this class keeps none of
        /// them itself.
        /// </summary>
        public void SetCredentials(string domain, string username, string password)
        {
            Validator.SetCredentials(username, domain, password);
        }

        public bool Validate()
        {
            // Cleared first because the LogError helpers append to _message during the check, and
            // text from a previous run would otherwise remain.
            _message = string.Empty;
            bool success = false;

            try
            {
                switch (Type)
                {
                    case ValidationType.DB:

                        success = ValidateDB();
                        
                        break;

                    case ValidationType.Disk:

                        success = ValidateDisk();

                        break;

                    case ValidationType.HTTP:

                        success = ValidateHTTP();

                        break;

                    case ValidationType.TCP:

                        success = ValidateTCP();

                        break;

                    case ValidationType.Service:

                        success = ValidateService();

                        break;
                    case ValidationType.HttpSelfCheck:

                        success = ValidateHttpSelf();

                        break;

                    default:

                        throw new ArgumentException("ValidationType: " + Type.ToString() + " is not implemented.");
                }

            }
            catch (Exception ex)
            {
                // An exception from a check, or from a Type with no case, is logged here and
                // success stays false, so it is reported as a failed check instead of propagating.
                InstallLogger.Log(string.Format("An exception occurred during validation: {0}", InstallLogger.GetCombinedExceptionMessage(ex)), TraceEventType.Error);
            }

            // Runs after the check so that parameters marked accessed while it ran are listed,
            // including an InstallPath entry that ResolveParameter may add.
            SetMessage();
            Error = !success;

            return success;
        }

        /// <summary>
        /// Replaces each encoded token that GetEncodings finds in the value, trying three sources
        /// in order. First DecodeExpression on the whole token, then another parameter of this
        /// component named by the token without braces (resolved recursively through
        /// GetValidationParameterValue), then, for InstallPath only, a value derived from the
        /// INSTALLDIR argument. Tokens that no source resolves are left in the text unchanged.
        /// </summary>
        string ResolveParameter(ValidationParameter p)
        {
            string v = p.Value;

            foreach (var g in UpgradeLogicController.GetEncodings(v))
            {
                // when resolving we need to remove the end paranthesis
                string refString = g.Trim('{', '}');

                // try to decode the expression
                string decodedValue;
                bool successfulDecode = UpgradeLogicController.DecodeExpression(g, out decodedValue);

                // if we failed, try a local parameter
                if (!successfulDecode)
                {
                    successfulDecode = GetValidationParameterValue(refString, out decodedValue);
                }

                if (!successfulDecode && refString == "InstallPath" && InstallComponent != null)
                {
                    Argument a = InstallComponent.Component.InstallPackage.Arguments.Find(arg => arg.Name == "INSTALLDIR");
                    if (a != null)
                    {
                        // INSTALLDIR holds {InstallPath} plus a suffix, and removing that suffix
                        // from the install location gives the base. With INSTALLDIR
                        // "{InstallPath}App\" and install location "C:\Prog\App\", the suffix is
                        // "App\" and the result is "C:\Prog\". If INSTALLDIR is just
                        // {InstallPath}, the install location is used whole.
                        string installDirText = a.Value.Replace("{InstallPath}", "");
                        decodedValue = installDirText.Length == 0 ? InstallLocation : InstallLocation.Replace(installDirText, "");

                        successfulDecode = true;

                        // The derived value is stored as a new parameter already marked accessed,
                        // so SetMessage lists it.
                        ValidationParameter validationParameter = new ValidationParameter(refString, decodedValue);
                        validationParameter.Access();
                        ValidationParameters.Add(validationParameter);
                    }
                }

                if (successfulDecode)
                {
                    v = v.Replace(g, decodedValue);
                }
            }

            return v;
        }

        #region Specific Validations
        /// <summary>
        /// Reads the ConnectionString parameter and asks the validator to check it. A false result
        /// and an exception are both logged with the password masked, and both return false.
        /// </summary>
        private bool ValidateDB()
        {
            bool retVal = false;
            string cnString = string.Empty;
            
            try
            {
                cnString = GetValidationParameterValue(ValidationParameterNames.ConnectionString);
                retVal = Validator.ValidateSql(cnString);

                if (!retVal)
                {
                    LogErrorDB(cnString, "\tValidation failed", null, 9941);
                }
            }
            catch (Exception ex)
            {
                LogErrorDB(cnString, null, ex, 9940);
            }

            return retVal;
        }

        private bool ValidateDisk()
        {
            bool retVal = true;
            string path = string.Empty;
            string permissions = string.Empty;

            try
            {
                path = GetValidationParameterValue(ValidationParameterNames.Path);
                permissions = GetValidationParameterValue(ValidationParameterNames.AccessPermission);

                // AccessPermission is split on commas or bars, and each name is parsed without
                // regard to case and combined, so "read|write" gives Read | Write. An empty or
                // missing value splits to one empty name, which Enum.Parse rejects, so control
                // goes to the outer catch.
                string[] pArr = permissions.Split(',', '|');
                if (pArr.Length == 0)
                {
                    LogErrorDisk(path, "", "No AccessPermissions given", null, 9951);
                }

                FileSystemRights fsr = (FileSystemRights)0;
                foreach(string p in pArr)
                {
                    fsr |= (FileSystemRights) Enum.Parse(typeof(FileSystemRights), p, true);
                }

                // Only the directory check sits in this inner try, so its failures are logged with
                // the combined rights, while the parse errors above are logged with the raw
                // permission text.
                try
                {
                    if (!Validator.ValidateDirectory(path, fsr))
                    {
                        retVal = false;
                        LogErrorDisk(path, fsr.ToString(), "\tValidation failed", null, 9952);
                    }
                }
                catch (Exception exFsRights)
                {
                    retVal = false;
                    LogErrorDisk(path, fsr.ToString(), null, exFsRights, 9950);
                }

            }
            catch (Exception ex)
            {
                retVal = false;
                LogErrorDisk(path, permissions, null, ex, 9951);
            }

            return retVal;
        }

        private bool ValidateHttpSelf()
        {
            bool retVal = false;
            string address = string.Empty;
            try
            {
                address = string.Format("http://{0}/{1}", Environment.MachineName, GetValidationParameterValue(ValidationParameterNames.Address));

                try
                {
                    retVal = Validator.ValidateHttp(address);
                }
                catch (Exception)
                {
                    retVal = false;
                }

                if (!retVal)
                {
                    address = string.Format("https://{0}/{1}", Environment.MachineName, GetValidationParameterValue(ValidationParameterNames.Address));
                    try
                    {
                        retVal = Validator.ValidateHttp(address);
                    }
                    catch (Exception)
                    {
                        retVal = false;
                        LogErrorHTTP(string.Format("http(s)://{0}/{1}", Environment.MachineName, GetValidationParameterValue(ValidationParameterNames.Address)), "Validation failed. Could not establish connection to the url", null, 9932);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!retVal)
                {
                    LogErrorHTTP(address, ex.Message, null, 9933);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Passes the Address parameter unchanged to the validator. A false result and an exception
        /// are logged with different texts, and both return false.
        /// </summary>
        private bool ValidateHTTP()
        {
            string address = string.Empty;
            bool retVal = false;
            try
            {
                address = GetValidationParameterValue(ValidationParameterNames.Address);
                retVal = Validator.ValidateHttp(address);

                if (!retVal)
                {
                    LogErrorHTTP(address, "\tValidation failed", null, 9931);
                }
            }
            catch (Exception ex)
            {
                LogErrorHTTP(address, null, ex, 9930);
            }

            return retVal;
        }

        /// <summary>
        /// Here p holds the Server parameter and server holds the Port text. Server is a
        /// comma-separated list whose entries are either an address or label=address, and every IP
        /// address an entry resolves to is probed on the port. For "db=sql01,web02" with Port
        /// "1433", sql01 is probed with label db and web02 without a label; any failing probe sets
        /// the result false while the loops go on.
        /// </summary>
        private bool ValidateTCP()
        {
            string p = string.Empty;
            string server = string.Empty;
            bool retVal = true;

            try
            {
                p = GetValidationParameterValue(ValidationParameterNames.Server);
                server = GetValidationParameterValue(ValidationParameterNames.Port);

                // A missing or non-numeric Port throws here, so the outer catch logs it and
                // returns false before any server is probed.
                int port = int.Parse(server);
                string[] serverEntryArr = p.Split(',');

                if (serverEntryArr.Length == 0)
                {
                    retVal = false;
                }

                foreach (var e in serverEntryArr)
                {
                    string[] serverInfo = e.Split('=');

                    if (serverInfo.Length == 0)
                    {
                        retVal = false;
                        continue;
                    }
                    else if (serverInfo.Length > 0)
                    {
                        string serverLabel = string.Empty;
                        string serverAddress = string.Empty;
                        string ipAddress = string.Empty;

                        if (serverInfo.Length == 1)
                        {
                            serverAddress = serverInfo[0];
                        }
                        else if (serverInfo.Length > 1)
                        {
                            serverLabel = serverInfo[0];
                            serverAddress = serverInfo[1];
                        }

                        if (string.IsNullOrEmpty(serverAddress))
                        {
                            // An empty address throws and ends the whole check in the outer catch,
                            // skipping later entries. It comes from a missing Server parameter, a
                            // trailing comma or "label=".
                            throw new ArgumentException("Server name not specified.");
                        }

                        // A name that DNS cannot resolve makes GetHostEntry throw, which also
                        // reaches the outer catch.
                        IPHostEntry iphe = Dns.GetHostEntry(serverAddress);
                        if (iphe == null && iphe.AddressList.Length == 0)
                        {
                            LogErrorTCP(serverAddress, (IPAddress)null, server, "Server could not be resolved", null, 9910);
                        }

                        foreach (IPAddress _ip in iphe.AddressList)
                        {
                            try
                            {
                                if (!Validator.ValidateTCP(_ip.ToString(), port))
                                {
                                    retVal = false;
                                    LogErrorTCP(serverLabel, serverAddress, _ip, server, "\tValidation failed.", null, 9911);
                                }
                            }
                            catch (Exception tcpEx)
                            {
                                retVal = false;
                                LogErrorTCP(serverLabel, serverAddress, _ip, server, null, tcpEx, 9912);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogErrorTCP(p, (IPAddress)null, server, null, ex, 9912);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Asks the validator to check the named service against the Running status. A false result
        /// and an exception are both logged and return false.
        /// </summary>
        private bool ValidateService()
        {
            string service = string.Empty;
            bool retVal = false;

            try
            {
                service = GetValidationParameterValue(ValidationParameterNames.ServiceName);
                retVal = Validator.ValidateService(service, ServiceControllerStatus.Running);

                if (!retVal)
                {
                    LogErrorService(service, "\tValidation failed", null, 9941);
                }
            }
            catch (Exception ex)
            {
                LogErrorService(service, null, ex, 9940);
            }

            return retVal;
        }
        #endregion

        /// <summary>
        /// Returns an empty string when no parameter has this name, so callers cannot tell an
        /// absent parameter from an empty one.
        /// </summary>
        public string GetValidationParameterValue(ValidationParameterNames paramName)
        {
            string value;
            GetValidationParameterValue(paramName.ToString(), out value);
            return value;
        }

        /// <summary>
        /// Looks the name up in ValidationParameters, gives the parameter the current install
        /// location and returns its resolved text. When the name is absent, value is empty and the
        /// result is false, which lets ResolveParameter fall through to its next source.
        /// </summary>
        private bool GetValidationParameterValue(string validationParameterName, out string value)
        {
            value = string.Empty;
            ValidationParameter p = ValidationParameter.GetValidationParameter(validationParameterName, ValidationParameters);

            if (p != null)
            {
                p.InstallLocation = InstallLocation;
                value = ResolveParameter(p);
            }

            return p != null;
        }

        /// <summary>
        /// Builds a header from Name, Type and each accessed parameter's name and raw Value, plus
        /// its InputSource details indented. Any failure text already in _message goes below a
        /// blank line with each line tab-indented. Name "Web", Type HTTP and an accessed Address
        /// "x" give "Name = Web\nType =  HTTP\nAddress = x", followed by the indented failure
        /// lines.
        /// </summary>
        private void SetMessage()
        {
            string message = "Name = " + Name + "\nType =  " + Type.ToString();

            foreach (ValidationParameter p in ValidationParameters)
            {
                if (p.Accessed)
                {
                    string param = "\n" + p.Name + " = " + p.Value;
                    if (p.InputSource != null)
                    {
                        param += "\n\t" + p.InputSource.PrintInfo().Replace("\n", "\n\t");
                    }
                    message += param;
                }
            }

            if (string.IsNullOrEmpty(_message))
            {
                _message = message;
            }
            else
            {
                _message = message + "\n\n\t" + _message.Replace("\n", "\n\t");
            }
        }

        /// <summary>
        /// Each error helper renders the same facts twice through FormatInfo: one line for the
        /// install log, and a multi-line block appended to _message for SetMessage to show.
        /// </summary>
        void LogErrorHTTP(string address, string info, Exception ex, int code)
        {
            string msg = string.Format("Address: {0}. {1}", address, FormatInfo(info, ex, true));

            LogError(ValidationType.HTTP, msg, code);

            _message += string.Format("Address: {0}\n{1}\n", address, FormatInfo(info, ex, false));
        }

        void LogErrorService(string serviceName, string info, Exception ex, int code)
        {
            string msg = string.Format("Service: {0}. {1}", serviceName, FormatInfo(info, ex, true));

            LogError(ValidationType.Service, msg, code);

            _message += string.Format("Service: {0}\n{1}\n", serviceName, FormatInfo(info, ex, false));
        }

        void LogErrorDisk(string path, string accessPermission, string info, Exception ex, int code)
        {
            string msg = string.Format("Path: {0}. AccessPermission: {1}. {2}", path, accessPermission, FormatInfo(info, ex, true));

            LogError(ValidationType.Disk, msg, code);

            _message += string.Format("Path: {0}\nAccessPermission: {1}\n{2}\n", path, accessPermission, FormatInfo(info, ex, false));
        }

        void LogErrorDB(string connString, string info, Exception ex, int code)
        {
            // Both the log copy and the message below carry the masked connection string.
            string msg = string.Format("Connection String: {0}. {1}", MaskPassword(connString), FormatInfo(info, ex, true));

            LogError(ValidationType.DB, msg, code);

            _message += string.Format("ConnectionString: {0}\n{1}\n", MaskPassword(connString), FormatInfo(info, ex, false));
        }

        /// <summary>
        /// Rewrites the password through SqlConnectionStringBuilder, so the returned text is the
        /// builder's rendering of the connection string rather than the input. If parsing throws,
        /// the whole string is replaced by asterisks.
        /// </summary>
        string MaskPassword(string connString)
        {
            try
            {
                var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connString);
                if (!string.IsNullOrEmpty(builder.Password))
                {
                    builder.Password = "*****";
                }
                return builder.ConnectionString;
            }
            catch (Exception)
            {
                return "*****";
            }
        }

        void LogErrorTCP(string serverLabel, string serverName, IPAddress ip, string port, string info, Exception ex, int code)
        {
            string serverInfo = string.Empty;

            if (!string.IsNullOrEmpty(serverLabel))
            {
                serverInfo = serverInfo + serverLabel + "=";
            }
            else
            {
                serverInfo += "Server: ";
            }

            serverInfo = serverInfo + serverName + ".";
            if (ip != null)
            {
                serverInfo += string.Format(" IP = {0}.", ip.ToString());
            }

            serverInfo += string.Format(" Port = {0}.", port);

            _message += string.Format("{0}\n{1}", serverInfo, FormatInfo(info, ex, false));
            serverInfo += string.Format(" {0}", FormatInfo(info, ex, true));

            LogError(ValidationType.TCP, serverInfo, code);
        }

        void LogErrorTCP(string server, IPAddress ip, string port, string info, Exception ex, int code)
        {
            LogErrorTCP("", server, ip, port, info, ex, code);
        }

        void LogError(ValidationType type, string info, int code)
        {
            InstallLogger.Log(string.Format("Validation: {0}. Type: {1}. {2}", Name, type.ToString(), info), TraceEventType.Error);
        }

        /// <summary>
        /// In log form each part becomes a leading space, the text and a period; in message form it
        /// is the text and a newline. Info "Validation failed" with exception message "Timeout"
        /// gives " Validation failed. Timeout." for the log and "Validation failed\nTimeout\n" for
        /// the message. With neither part, the result is empty.
        /// </summary>
        string FormatInfo(string info, Exception ex, bool log)
        {
            bool hasInfo = !string.IsNullOrEmpty(info);
            bool hasMessage = ex != null && !string.IsNullOrEmpty(ex.Message);

            string s = log ? " " : "";
            string e = log ? "." : "\n";

            string retVal = string.Empty;
            if (hasInfo)
            {
                retVal += string.Format("{0}{1}{2}",s, info, e);
            }

            if (hasMessage)
            {
                retVal += string.Format("{0}{1}{2}",s, ex.Message, e);
            }

            return retVal;
        }
    }
}
