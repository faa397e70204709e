/*
 * Runs install checks as a stored account. SetCredentials fills three fields that start empty.
 * Most Validate methods then run their validator inside an Impersonator using block, so the check
 * runs as that account until the block disposes it. Each validator returns true on success and
 * throws on most failures. False comes back only where a validator returns it, as the service
 * check does when the status differs.
 */
using System;
using System.ServiceProcess;
using System.Security.AccessControl;
using Syrinex.Install.Validation.Validators;
using System.Security.Principal;
using Syrinex.Install.Validation.Utilities;

namespace Syrinex.Install.Validation
{
    public class InstallationValidator
    {
        private string userName = String.Empty;
        private string userDomain = String.Empty;
        private string userPassword = string.Empty;

        #region Public Methods

        public void SetCredentials(string user, string domain, string password)
        {
            userDomain = domain;
            userName = user;
            userPassword = password;
        }

        public bool ValidateSql(string connectionString)
        {
            using (Impersonator impUser = new Impersonator(this.userName, this.userDomain, this.userPassword, true))
            {
                return SqlValidator.ValidateSqlConnection(connectionString);
            }
        }

        public bool ValidateTCP(string ipAddress, int port)
        {
            using (Impersonator impUser = new Impersonator(this.userName, this.userDomain, this.userPassword, true))
            {
                return TCPValidator.ValidateTCPConnection(ipAddress, port);
            }
        }

        public bool ValidateHttp(string webUrl)
        {
            using (Impersonator impUser = new Impersonator(this.userName, this.userDomain, this.userPassword, true))
            {
                return HttpValidator.ValidateHttpRequest(webUrl);
            }
        }

        public bool ValidateDirectory(string path, FileSystemRights fs)
        {
            // Here the account is only resolved to an identity. The ACL is then read under the
            // process's own account and matched against that identity's user and group SIDs.
            WindowsIdentity principal = Impersonator.GetValidUser(this.userName, this.userDomain, this.userPassword);

            return DiskValidator.ValidateAccess(path, fs, principal);
        }

        public bool ValidateService(string serviceName, ServiceControllerStatus status)
        {
            using (Impersonator impersonator = new Impersonator(this.userName, this.userDomain, this.userPassword, true))
            {
                return ServiceValidator.ValidateServiceStatus(serviceName, status);
            }
        }

        #endregion
    }
}
