/*
 * Runs the client's modal sign-in dialogs: login with handling for passwords close to expiry or
 * expired, a standalone password change, and a second user's approval of a privilege. Each dialog
 * loops around ShowDialog until the user cancels or the server accepts the input. Blank fields and
 * bad email addresses are checked before any server call is made. Server results and exceptions
 * come back through CaptureManagerBase (or its GateKeeper) and are turned into message boxes, with
 * GetUserErrorText mapping known ApplicationException messages to resource text. The progress form
 * is shown around each server call and hidden again in every handler and finally block. The public
 * EmailMessage field is shared state: IsValidEmail sets it, and the callers show it after a failed
 * check.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Web.Services.Protocols;
using Syrinex.Direct.Security;
using Syrinex.Gui.Forms;
using Syrinex.Gui.Ultra.Forms;
using Syrinex.Direct.Client.Properties;
using Syrinex.Direct.Messaging;

namespace Syrinex.Direct.Client
{
    public static class ClientUI
    {
        /// <summary>
        /// Determine if company ID is enabled
        /// </summary>
        public static bool EnableCompanyId = false;

        /// <summary>
        /// Provides the user with information regarding email requirements
        /// </summary>
        public static string EmailMessage = string.Empty;

        public static bool PerformLogin(CaptureManagerBase mgr, Image splashImage)
        {
            return PerformLogin(mgr, splashImage, null, null);
        }

        public static bool PerformLogin(CaptureManagerBase mgr, Image splashImage, string noticeText, string messageUrl)
        {
            return PerformLogin(mgr, splashImage, noticeText, messageUrl, null);
        }

        public static bool PerformLogin(CaptureManagerBase mgr, Image splashImage, string noticeText, string messageUrl, string securityMessage)
        {
            return PerformLogin(mgr, splashImage, noticeText, messageUrl, securityMessage, string.Empty);
        }

        public static bool PerformLogin(CaptureManagerBase mgr, Image splashImage, string noticeText, string messageUrl, string securityMessage, string mfaApplicationUrl)
        {
            // Wraps the fixed URL in a lambda so that every overload ends in the version that
            // reads the URL only when an MFA error actually has to be shown.
            return PerformLogin(mgr, splashImage, noticeText, messageUrl, securityMessage, () => mfaApplicationUrl);
        }

        /// <summary>
        /// Shows the login form until the user logs in or cancels.
        /// </summary>
        /// <param name="mgr"></param>
        /// <param name="splashImage"></param>
        /// <param name="noticeText"></param>
        /// <param name="messageUrl"></param>
        /// <param name="securityMessage"></param>
        /// <param name="mfaApplicationUrl">Retrieves the value of the MFA Application Url</param>
        /// <returns></returns>
        public static bool PerformLogin(CaptureManagerBase mgr, Image splashImage, string noticeText, string messageUrl, string securityMessage, Func<string> mfaApplicationUrl)
        {
            // Returns true once the server accepts the credentials, or once a password change
            // forced by expiry succeeds. It returns false when the user cancels the login dialog
            // or the forced change of an expired password. Exceptions raised during an attempt are
            // reported and the dialog is shown again.
            using (LoginForm loginForm = new LoginForm())
            {
                loginForm.Image = splashImage;
                loginForm.NoticeText = noticeText;
                loginForm.SecurityMessage = securityMessage;
                loginForm.EnableCompanyId = EnableCompanyId;
                // A failure while setting the message URL is only traced, so the login dialog
                // still opens.
                try
                {
                    loginForm.MessageUrl = messageUrl;
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString(), "Debug");
                }

                // Each pass through this loop is one login attempt. Only Cancel leaves the loop;
                // the handlers below fall through to the next ShowDialog.
                while (loginForm.ShowDialog() != DialogResult.Cancel)
                {
                    try
                    {
                        if (loginForm.Username == null || loginForm.Username == string.Empty)
                        {
                            MessageBox.Show(
                                    Resources.MessageEmptyUserName,
                                    Resources.TitleEmptyUserName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation
                                );
                        }
                        else
                            if (loginForm.Password == null || loginForm.Password == string.Empty)
                            {
                                MessageBox.Show(
                                        Resources.MessageEmptyPassword,
                                        Resources.TitlePasswordEmpty,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation
                                    );
                            }
                            else
                            {
                                ShowProgressForm(splashImage);
                                UserInfo ui;
                                // When company IDs are enabled, the company ID is put directly in
                                // front of the user name with no separator. For example, company
                                // "12" and user "ann" give "12ann". Password changes and
                                // InitializeManager use this combined name, while GetEmail and the
                                // email notification use the bare user name.
                                string userName = string.Format("{0}{1}", (EnableCompanyId ? loginForm.CompanyID : string.Empty), loginForm.Username);
                                // For the Scan application, only the credentials are checked here,
                                // and the manager is initialized later with the password that
                                // turns out to be valid (old or new). Other applications validate
                                // and initialize in one Initialize call.
                                if (mgr.OriginApplication == DirectClientApplication.Scan)
                                {
                                    ui = mgr.GetUserInfo(userName, loginForm.Password);
                                }
                                else
                                {
                                    ui = mgr.Initialize(userName, loginForm.Password);
                                }

                                if (ui.PasswordState == PasswordState.PendingExpiration)
                                {
                                    HideProgressForm();
                                    // If the user declines the warning, or later cancels the
                                    // change dialog, no return happens inside this branch. Control
                                    // falls through to the Scan initialization below, and the
                                    // login succeeds with the current password.
                                    if (loginForm.ShowPasswordExpirationWarning(ui.DaysTillPasswordExpires))
                                    {
                                        loginForm.ShowChangePasswordFields = true;
                                        loginForm.Email = mgr.GetEmail(loginForm.Username);
                                        // The same form is re-shown with the change-password
                                        // fields visible. Checks run in order: the email is
                                        // present, the email is valid, then the new password
                                        // matches its confirmation. Only then is the server asked
                                        // to make the change.
                                        while (loginForm.ShowDialog() != DialogResult.Cancel)
                                        {
                                            if (string.IsNullOrEmpty(loginForm.Email))
                                            {
                                                MessageBox.Show(Resources.RequiredUserEmail);
                                            }
                                            else
                                                if (!IsValidEmail(loginForm.Email))
                                                {
                                                    MessageBox.Show(EmailMessage);
                                                }
                                                else
                                                    if (loginForm.NewPassword.Equals(loginForm.ConfirmNewPassword)) //If new password is confirmed correctly
                                                    {
                                                        try
                                                        {
                                                            PasswordChangeInfo pci = mgr.ChangeUserPassword(userName, loginForm.Password, loginForm.NewPassword);

                                                            if (pci.PasswordChangeState == PasswordChangeState.Success)
                                                            {
                                                                // The notification uses the bare user name, not the
                                                                // combined company-and-user name that was used for
                                                                // the change itself.
                                                                mgr.AddEmailNotificationForResetAndChangePword(loginForm.Username, loginForm.NewPassword, loginForm.Email);
                                                                if (mgr.OriginApplication == DirectClientApplication.Scan)
                                                                {
                                                                    mgr.InitializeManager(userName, loginForm.NewPassword);
                                                                }
                                                                return true;
                                                            }
                                                            else
                                                            {
                                                                MessageBox.Show(Resources.MessageInvalidPassword,
                                                                    Resources.TitleInvalidPassword,
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Exclamation,
                                                                    MessageBoxDefaultButton.Button1);

                                                                loginForm.NewPassword = string.Empty;
                                                                loginForm.ConfirmNewPassword = string.Empty;

                                                                // Both new-password fields are cleared so the user
                                                                // types them again, and the old password stays
                                                                // filled in for the next try.
                                                                continue;
                                                            }
                                                        }
                                                        catch (SoapException exc)
                                                        {
                                                            Auditor.LogEvent(exc.ToString());

                                                            MessageBox.Show(Resources.MessageCannotConnectToServer,
                                                                Resources.TitleServerUnavailable,
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Exclamation);
                                                            // A SOAP failure during the change keeps the user in
                                                            // the change dialog instead of going back to the
                                                            // login loop.
                                                            continue;
                                                        }
                                                    }
                                                    else //if new password isn't confirmed correctly
                                                    {
                                                        MessageBox.Show(Resources.MessagePasswordsDontMatch,
                                                            Resources.TitlePasswordsDontMatch,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Hand,
                                                            MessageBoxDefaultButton.Button1);

                                                        // Only the confirmation is cleared, so the user
                                                        // retypes just that field.
                                                        loginForm.ConfirmNewPassword = string.Empty;
                                                    }
                                        }
                                    }
                                }
                                else
                                    if (ui.PasswordState == PasswordState.Expired)
                                    {
                                        HideProgressForm();

                                        // An expired password cannot be kept. This branch either
                                        // returns true after a successful change or returns false
                                        // when the user cancels, so it never reaches the plain
                                        // login below.
                                        loginForm.ShowPasswordExpiredMessage(ui.Reason);
                                        loginForm.ShowChangePasswordFields = true;
                                        loginForm.Email = mgr.GetEmail(loginForm.Username);
                                        while (loginForm.ShowDialog() != DialogResult.Cancel)
                                        {
                                            if (string.IsNullOrEmpty(loginForm.Email))
                                            {
                                                MessageBox.Show(Resources.RequiredUserEmail);
                                            }
                                            else
                                                if (!IsValidEmail(loginForm.Email))
                                                {
                                                    MessageBox.Show(EmailMessage);
                                                }
                                                else
                                                    if (loginForm.NewPassword.Equals(loginForm.ConfirmNewPassword))
                                                    {
                                                        try
                                                        {
                                                            // As in the pending-expiration path, this call
                                                            // passes the combined company-and-user name.
                                                            PasswordChangeInfo pci = mgr.ChangeUserPassword(userName, loginForm.Password, loginForm.NewPassword);

                                                            if (pci.PasswordChangeState == PasswordChangeState.Success)
                                                            {
                                                                mgr.AddEmailNotificationForResetAndChangePword(loginForm.Username, loginForm.NewPassword, loginForm.Email);
                                                                if (mgr.OriginApplication == DirectClientApplication.Scan)
                                                                {
                                                                    mgr.InitializeManager(userName, loginForm.NewPassword);
                                                                }
                                                                return true;
                                                            }
                                                            else
                                                            {
                                                                // When the server gives no reason, a generic
                                                                // resource message is used so the box is never
                                                                // empty.
                                                                if (string.IsNullOrEmpty(pci.Reason))
                                                                {
                                                                    pci.Reason = Resources.MessageInvalidPasswordError;
                                                                }
                                                                MessageBox.Show(pci.Reason,
                                                                    Resources.TitleInvalidPassword,
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Exclamation,
                                                                    MessageBoxDefaultButton.Button1);
                                                                loginForm.NewPassword = string.Empty;
                                                                loginForm.ConfirmNewPassword = string.Empty;

                                                                continue;
                                                            }
                                                        }
                                                        catch (SoapException exc)
                                                        {
                                                            Auditor.LogEvent(exc.ToString());

                                                            MessageBox.Show(Resources.MessageCannotConnectToServer,
                                                                Resources.TitleServerUnavailable,
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Exclamation);
                                                            continue;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show(Resources.MessagePasswordsDontMatch,
                                                            Resources.TitlePasswordsDontMatch,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Hand,
                                                            MessageBoxDefaultButton.Button1);

                                                        loginForm.ConfirmNewPassword = string.Empty;
                                                    }
                                        }

                                        return false;
                                    }

                                // Reached on plain success or when a pending-expiration change was
                                // skipped, and initializes the Scan manager with the password the
                                // user logged in with.
                                if (mgr.OriginApplication == DirectClientApplication.Scan)
                                {
                                    mgr.InitializeManager(userName, loginForm.Password);
                                }

                                return true;
                            }
                    }
                    catch (MfaCredentialValidationException ex)
                    {
                        HideProgressForm();
                        Auditor.LogEvent(ex.ToString());

                        using (var mfaLoginErrrorForm = new MfaLoginErrorForm())
                        {
                            mfaLoginErrrorForm.MfaApplicationUrl = mfaApplicationUrl();
                            mfaLoginErrrorForm.MfaLoginErrorMessage = ex.Message;

                            mfaLoginErrrorForm.ShowDialog();
                        }
                    }
                    catch (ApplicationException ex)
                    {
                        HideProgressForm();
                        Auditor.LogEvent(ex.ToString());

                        // This is an exact, case-sensitive comparison, while GetUserErrorText
                        // matches the message without regard to case. For an unknown institution,
                        // the credentials, and the company ID if it is shown, are cleared before
                        // the error appears.
                        if (ex.Message == "Invalid Institution")
                        {
                            loginForm.Username = string.Empty;
                            loginForm.Password = string.Empty;
                            if (loginForm.EnableCompanyId)
                            {
                                loginForm.CompanyID = string.Empty;
                            }
                        }

                        string userMessage;
                        string userTitle;
                        userMessage = GetUserErrorText(ex, out userTitle);
                        MessageBox.Show(userMessage, userTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    catch (Exception ex)
                    {
                        HideProgressForm();
                        Auditor.LogError(ex);
                        MessageBox.Show(Resources.MessageCannotConnectToServer,
                            Resources.TitleError,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    }
                    finally
                    {
                        // Runs after every attempt, including the ones that return true, so the
                        // progress form never stays open after this method ends.
                        HideProgressForm();
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Maps an ApplicationException's message, ignoring case, to a resource message and title,
        /// and always adds the contact-administrator line. For example, "locked user" gives the
        /// account-locked text plus that line, with the account-locked title. Any message not
        /// listed gives the unknown-error text and the generic error title.
        /// </summary>
        private static string GetUserErrorText(ApplicationException ex, out string errorTitle)
        {
            StringBuilder sb = new StringBuilder();
            if (ex.Message.Equals("CommunicationException", StringComparison.OrdinalIgnoreCase))
            {

                sb.AppendLine(Resources.MessageCannotConnectToServer);
                errorTitle = Resources.TitleServerUnavailable;
            }

            else if (ex.Message.Equals("Invalid User", StringComparison.OrdinalIgnoreCase))
            {
                sb.AppendLine(Resources.MessageInvalidUserNameOrPassword);
                errorTitle = Resources.TitleInvalidUserNameOrPassword;
            }
            else if (ex.Message.Equals("Locked User", StringComparison.OrdinalIgnoreCase))
            {
                sb.AppendLine(Resources.MessageAccountLocked);
                errorTitle = Resources.TitleAccountLocked;
            }
            else if (ex.Message.Equals("Invalid Institution", StringComparison.OrdinalIgnoreCase))
            {
                sb.AppendLine(Resources.MessageInvalidInstitution);
                errorTitle = Resources.TitleInvalidInstitution;
            }
            else
            {
                sb.AppendLine(Resources.MessageUnknownError);
                errorTitle = Resources.TitleError;
            }

            sb.AppendLine(Resources.MessageContactSysAdmin);

            return sb.ToString();
        }

        /// <summary>
        /// Shows the login form until the user logs in or cancels.
        /// </summary>
        /// <param name="mgr"></param>
        public static bool PerformLogin(CaptureManagerBase mgr)
        {
            return PerformLogin(mgr, null);
        }

        /// <summary>
        /// Prompts the user to change their password. If validation fails, it will continue to
        /// prompt them.
        /// </summary>
        /// <param name="mgr"></param>
        /// <returns>True if change was successful</returns>
        public static bool ChangePassword(CaptureManagerBase mgr)
        {
            return ChangePassword(mgr, null, null);
        }

        /// <summary>
        /// Prompts the user to change their password. If validation fails, it will continue to
        /// prompt them.
        /// </summary>
        /// <param name="mgr"></param>
        /// <returns>True if change was successful</returns>
        public static bool ChangePassword(CaptureManagerBase mgr, string username)
        {
            return ChangePassword(mgr, username, null);
        }

        /// <summary>
        /// Prompts the user to change their password. If validation fails, it will continue to
        /// prompt them.
        /// </summary>
        /// <param name="mgr"></param>
        /// <returns>True if change was successful</returns>
        public static bool ChangePassword(CaptureManagerBase mgr, Image splashImage)
        {
            return ChangePassword(mgr, null, splashImage);
        }

        /// <summary>
        /// Prompts the user to change their password. If validation fails, it will continue to
        /// prompt them.
        /// </summary>
        /// <param name="mgr">An instance of a capture manager</param>
        /// <param name="username">To pre-populate the username field with the current username</param>
        /// <param name="splashImage">To display optional splash image</param>
        /// <returns>True if change was successful</returns>
        public static bool ChangePassword(CaptureManagerBase mgr, string username, Image splashImage)
        {
            return ChangePassword(mgr, username, splashImage, null);
        }

        /// <summary>
        /// Prompts the user to change their password. If validation fails, it will continue to
        /// prompt them.
        /// </summary>
        /// <param name="mgr">An instance of a capture manager</param>
        /// <param name="username">To pre-populate the username field with the current username</param>
        /// <param name="splashImage">To display optional splash image</param>
        /// <param name="owner">Set the owner of the dialog
        /// and disable it to prevent other interactions with the form.</param>
        /// <returns>True if change was successful</returns>
        public static bool ChangePassword(CaptureManagerBase mgr, string username, Image splashImage, IWin32Window owner)
        {
            // Unlike the login loop, the try block here wraps the whole dialog loop. An exception
            // thrown by GetEmail or by the password change shows one message and the method
            // returns false, without showing the dialog again.
            using (ChangePasswordForm loginInfo = new ChangePasswordForm(username))
            {
                loginInfo.Image = splashImage;
                // Auto center if there's no parent. Otherwise, align to the parent within
                // parent bounds.
                loginInfo.StartPosition = owner == null
                    ? FormStartPosition.CenterScreen
                    : FormStartPosition.CenterParent;
                try
                {
                    loginInfo.Email = mgr.GetEmail(username);
                    // When an owner is given, the dialog is shown modally over that window and
                    // centred on it; otherwise it has no owner and is centred on the screen.
                    while ((owner == null ? loginInfo.ShowDialog() : loginInfo.ShowDialog(owner)) != DialogResult.Cancel)
                    {
                        // Checks run in order: user name, old password, new password, confirmation
                        // match, email present, email valid. Only the first failing check is
                        // reported on each pass.
                        if (string.IsNullOrEmpty(loginInfo.Username))
                        {
                            GenericMessageBox.Show(owner,
                                    Resources.MessageEmptyUserName,
                                    Resources.TitleEmptyUserName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation
                                );
                        }
                        else
                            if (string.IsNullOrEmpty(loginInfo.Password))
                            {
                                GenericMessageBox.Show(owner,
                                        Resources.MessageEmptyOldPassword,
                                        Resources.TitleEmptyOldPassword,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation
                                    );
                            }
                            else
                                if (string.IsNullOrEmpty(loginInfo.NewPassword))
                                {
                                    GenericMessageBox.Show(owner,
                                            Resources.MessageEmptyNewPassword,
                                            Resources.TitleEmptyNewPassword,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Exclamation
                                        );
                                }
                                else
                                    if (!loginInfo.NewPassword.Equals(loginInfo.ConfirmNewPassword))
                                    {
                                        GenericMessageBox.Show(owner,
                                                Resources.MessagePasswordsDontMatch,
                                                Resources.TitlePasswordsDontMatch,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Exclamation
                                            );
                                        loginInfo.ConfirmNewPassword = string.Empty;
                                    }
                                    else
                                        if (string.IsNullOrEmpty(loginInfo.Email))
                                        {
                                            MessageBox.Show(Resources.RequiredUserEmail);
                                        }
                                        else
                                            if (!IsValidEmail(loginInfo.Email))
                                            {
                                                MessageBox.Show(EmailMessage);
                                            }
                                            else
                                            {
                                                ShowProgressForm(splashImage);
                                                // The user name is passed exactly as typed in this
                                                // form; no company ID is added here.
                                                PasswordChangeInfo pci = mgr.ChangeUserPassword(loginInfo.Username, loginInfo.Password, loginInfo.NewPassword);
                                                HideProgressForm();

                                                if (pci.PasswordChangeState == PasswordChangeState.Success)
                                                {
                                                    GenericMessageBox.Show(owner, string.Format("{0}{1} .", Resources.MessagePasswordChangedSuccessfully, loginInfo.Username),
                                                            Resources.TitlePasswordChangedSuccessfully,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Information
                                                        );
                                                    mgr.AddEmailNotificationForResetAndChangePword(loginInfo.Username, loginInfo.NewPassword, loginInfo.Email);
                                                    return true;
                                                }
                                                else
                                                {
                                                    // With no reason from the server, the old password
                                                    // is cleared and a generic message is shown. With a
                                                    // reason, the two new-password fields are cleared
                                                    // and the old password is kept. The loop then shows
                                                    // the dialog again.
                                                    if (string.IsNullOrEmpty(pci.Reason))
                                                    {
                                                        pci.Reason = Resources.MessageInvalidPasswordError;
                                                        loginInfo.Password = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        loginInfo.NewPassword = string.Empty;
                                                        loginInfo.ConfirmNewPassword = string.Empty;
                                                    }
                                                    GenericMessageBox.Show(owner, pci.Reason,
                                                            Resources.TitleChangePasswordError,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Exclamation
                                                        );
                                                }
                                            }
                    }
                    // Reached only when the user cancels the dialog.
                    return false;
                }
                catch (ApplicationException se)
                {
                    HideProgressForm();
                    Auditor.LogEvent(se.ToString());
                    if (se.Message == "Invalid Institution")
                    {
                        loginInfo.Username = string.Empty;
                        loginInfo.Password = string.Empty;
                    }
                    string userTitle;
                    string userMessage = GetUserErrorText(se, out userTitle);
                    MessageBox.Show(userMessage, userTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                catch (Exception ex)
                {
                    HideProgressForm();
                    Auditor.LogEvent(ex.ToString());
                    MessageBox.Show(Resources.MessageCannotConnectToServer,
                            Resources.TitleServerUnavailable,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation
                        );
                }
                finally
                {
                    HideProgressForm();
                }
                return false;
            };
        }

        /// <summary>
        /// Shows the progress form.
        /// </summary>
        /// <param name="splashImage">Splash Screen Image to be displayed.</param>
        public static void ShowProgressForm(Image splashImage)
        {
            ProgressForm.ShowProgressForm(splashImage);
        }

        /// <summary>
        /// Hides the progress form.
        /// </summary>
        public static void HideProgressForm()
        {
            ProgressForm.HideProgressForm();
        }

        /// <summary>
        /// Checks the processor architecture.
        /// </summary>
        /// <returns></returns>
        public static bool Is64BitOS()
        {
            // A 32-bit process on 64-bit Windows sees "x86" in PROCESSOR_ARCHITECTURE, but
            // PROCESSOR_ARCHITEW6432 is set, so a non-empty PROCESSOR_ARCHITEW6432 alone means
            // 64-bit.
            string processorArchitecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            string returnValue = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");
            // && binds tighter than ||, so the result is true when W6432 is set, or when the
            // architecture is present and its first three characters are not "x86", compared
            // without regard to case. For example, "AMD64" gives true and "x86" with no W6432
            // gives false.
            return !string.IsNullOrEmpty(returnValue) || !string.IsNullOrEmpty(processorArchitecture) && string.Compare(processorArchitecture, 0, "x86", 0, 3, true) != 0;
        }

        /// <summary>
        /// Asks a second user to sign in and reports whether that account holds the given
        /// privilege. It returns an ApprovalAuditMessage with the name typed as approver and a
        /// status of Successful, Canceled or Failed; only Failed shows a message here.
        /// </summary>
        public static ApprovalAuditMessage PerformPrivilegeApproval(CaptureManagerBase mgr, Image splashImage, string privilege, string privilegeApprovalMessage)
        {
            using (LoginForm approvalForm = new LoginForm())
            {
                approvalForm.NoticeText = privilegeApprovalMessage;
                approvalForm.Image = splashImage;
                approvalForm.Text = Resources.TitleApprovalRequired;
                approvalForm.MessageLabel = Resources.LabelApprovalRequired;
                approvalForm.MessageLabelImage = Resources.warning.ToBitmap() as Image;

                ApprovalAuditMessage approvalInfo = new ApprovalAuditMessage();
                bool priviledgeFound = false;
                // The gate keeper's cache lifetime is captured before any validation. The finally
                // block writes it back after each attempt, whatever the validation did with it.
                double lifeHours = mgr.GateKeeper.CacheLifeHours;
                while (approvalForm.ShowDialog() != DialogResult.Cancel)
                {
                    try
                    {
                        if (approvalForm.Username == null || approvalForm.Username == string.Empty)
                        {
                            GenericMessageBox.Show(Resources.MessageEmptyUserName,
                                    Resources.TitleEmptyUserName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation
                                );

                            // continue still runs the finally block, so the cache lifetime is
                            // restored even though no server call was made.
                            continue;
                        }
                        else
                            if (approvalForm.Password == null || approvalForm.Password == string.Empty)
                            {
                                GenericMessageBox.Show(Resources.MessageEmptyPassword,
                                        Resources.TitlePasswordEmpty,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation
                                    );

                                continue;
                            }

                        ShowProgressForm(splashImage);
                        UserInfo userInfo = mgr.GateKeeper.ValidateCredentials(approvalForm.Username, approvalForm.Password);
                        if (userInfo.Status != UserStatus.Successful)
                        {
                            // A non-successful status is turned into an ApplicationException
                            // carrying the manager's status text. The catch below handles it, and
                            // that text picks the message through GetUserErrorText.
                            throw new ApplicationException(mgr.GetUserStatusExceptionText(userInfo.Status));
                        }
                        priviledgeFound = userInfo.Privileges.Contains(privilege);

                        // Any successful validation ends the loop, whether or not the privilege is
                        // present, so a valid user without the privilege is not asked again.
                        break;
                    }
                    catch (ApplicationException ex)
                    {
                        HideProgressForm();
                        Auditor.LogEvent(ex.ToString());

                        if (ex.Message == "Invalid Institution")
                        {
                            approvalForm.Username = string.Empty;
                            approvalForm.Password = string.Empty;
                        }

                        string userTitle;
                        string userMessage = GetUserErrorText(ex, out userTitle);
                        GenericMessageBox.Show(userMessage, userTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        continue;
                    }
                    catch (Exception ex)
                    {
                        HideProgressForm();
                        Auditor.LogEvent(ex.ToString());
                        GenericMessageBox.Show(Resources.MessageCannotConnectToServer,
                            Resources.TitleServerUnavailable,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation
                        );
                        continue;
                    }
                    finally
                    {
                        mgr.GateKeeper.CacheLifeHours = lifeHours;
                        HideProgressForm();
                    }
                }

                // The approver is whatever name is in the form when the loop ends, including after
                // a cancel.
                approvalInfo.Approver = approvalForm.Username;

                if (priviledgeFound)
                {
                    approvalInfo.ApprovalStatus = ApprovalStatus.Successful;
                }
                else
                {
                    // The privilege can only be found after a break, so a Cancel result here means
                    // the user gave up. A break without the privilege leaves a non-Cancel result
                    // and is reported as Failed.
                    if (!priviledgeFound && approvalForm.DialogResult == DialogResult.Cancel)
                    {
                        approvalInfo.ApprovalStatus = ApprovalStatus.Canceled;
                    }
                    else
                        if (!priviledgeFound)
                        {
                            approvalInfo.ApprovalStatus = ApprovalStatus.Failed;
                            GenericMessageBox.Show(string.Format("{0},{1},{2}", Resources.MessageApprovalFailed, "\n", Resources.MessageContactSysAdmin),
                                Resources.TitleApprovalRequired,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation
                            );
                        }
                }

                return approvalInfo;
            }
        }

        /// <summary>
        /// Runs two regular-expression checks and sets EmailMessage to a different resource text
        /// for each one that fails. The first allows several addresses separated by commas or
        /// semicolons; the second requires exactly one address, optionally with a display name in
        /// angle-bracket form. Callers check for null or empty before calling, since Regex.IsMatch
        /// throws ArgumentNullException on null.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            EmailMessage = string.Empty;

            string validChar = @"^(\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*\s*[,;]?\s*\b)*$";

            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(validChar);

            if (!r.IsMatch(email))
            {
                EmailMessage = Resources.ResetPasswordEmail;
                return false;
            }

            //Check for extended Email string
            validChar = @"^((?>[\w\d!#$%&'*+\-/=?^_`{|}~]+\x20*|""((?=[\x01-\x7f])[^""\\]|\\[\x01-\x7f])*""\x20*)*(?<angle><))?((?!\.)(?>\.?[\w\d!#$%&'*+\-/=?^_`{|}~]+)+|""((?=[\x01-\x7f])[^""\\]|\\[\x01-\x7f])*"")@(((?!-)[\w\d\-]+(?<!-)\.)+[\w]{2,}|\[(((?(?<!\[)\.)(25[0-5]|2[0-4]\d|[01]?\d?\d)){4}|[\w\d\-]*[\w\d]:((?=[\x01-\x7f])[^\\\[\]]|\\[\x01-\x7f])+)\])(?(angle)>)$";
            r = new System.Text.RegularExpressions.Regex(validChar);

            if (!r.IsMatch(email))
            {
                EmailMessage = Resources.OneUserEmail;
                return false;
            }

            return true;
        }
    }
}
