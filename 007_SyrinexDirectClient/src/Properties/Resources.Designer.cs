namespace Syrinex.Direct.Client.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The client's texts, read from Resources.resx. The warning icon is the system's.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Syrinex.Direct.Client.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Icon warning
        {
            get { return SystemIcons.Warning; }
        }

        internal static string LabelApprovalRequired
        {
            get { return ResourceManager.GetString("LabelApprovalRequired", Culture); }
        }

        internal static string MessageAccountLocked
        {
            get { return ResourceManager.GetString("MessageAccountLocked", Culture); }
        }

        internal static string MessageApprovalFailed
        {
            get { return ResourceManager.GetString("MessageApprovalFailed", Culture); }
        }

        internal static string MessageCannotConnectToServer
        {
            get { return ResourceManager.GetString("MessageCannotConnectToServer", Culture); }
        }

        internal static string MessageCannotParseLowSpeed
        {
            get { return ResourceManager.GetString("MessageCannotParseLowSpeed", Culture); }
        }

        internal static string MessageContactSysAdmin
        {
            get { return ResourceManager.GetString("MessageContactSysAdmin", Culture); }
        }

        internal static string MessageEmptyNewPassword
        {
            get { return ResourceManager.GetString("MessageEmptyNewPassword", Culture); }
        }

        internal static string MessageEmptyOldPassword
        {
            get { return ResourceManager.GetString("MessageEmptyOldPassword", Culture); }
        }

        internal static string MessageEmptyPassword
        {
            get { return ResourceManager.GetString("MessageEmptyPassword", Culture); }
        }

        internal static string MessageEmptyUserName
        {
            get { return ResourceManager.GetString("MessageEmptyUserName", Culture); }
        }

        internal static string MessageInvalidInstitution
        {
            get { return ResourceManager.GetString("MessageInvalidInstitution", Culture); }
        }

        internal static string MessageInvalidPassword
        {
            get { return ResourceManager.GetString("MessageInvalidPassword", Culture); }
        }

        internal static string MessageInvalidPasswordError
        {
            get { return ResourceManager.GetString("MessageInvalidPasswordError", Culture); }
        }

        internal static string MessageInvalidUserNameOrPassword
        {
            get { return ResourceManager.GetString("MessageInvalidUserNameOrPassword", Culture); }
        }

        internal static string MessagePasswordChangedSuccessfully
        {
            get { return ResourceManager.GetString("MessagePasswordChangedSuccessfully", Culture); }
        }

        internal static string MessagePasswordsDontMatch
        {
            get { return ResourceManager.GetString("MessagePasswordsDontMatch", Culture); }
        }

        internal static string MessageUnknownError
        {
            get { return ResourceManager.GetString("MessageUnknownError", Culture); }
        }

        internal static string OneUserEmail
        {
            get { return ResourceManager.GetString("OneUserEmail", Culture); }
        }

        internal static string RequiredUserEmail
        {
            get { return ResourceManager.GetString("RequiredUserEmail", Culture); }
        }

        internal static string ResetPasswordEmail
        {
            get { return ResourceManager.GetString("ResetPasswordEmail", Culture); }
        }

        internal static string TitleAccountLocked
        {
            get { return ResourceManager.GetString("TitleAccountLocked", Culture); }
        }

        internal static string TitleApprovalRequired
        {
            get { return ResourceManager.GetString("TitleApprovalRequired", Culture); }
        }

        internal static string TitleChangePasswordError
        {
            get { return ResourceManager.GetString("TitleChangePasswordError", Culture); }
        }

        internal static string TitleEmptyNewPassword
        {
            get { return ResourceManager.GetString("TitleEmptyNewPassword", Culture); }
        }

        internal static string TitleEmptyOldPassword
        {
            get { return ResourceManager.GetString("TitleEmptyOldPassword", Culture); }
        }

        internal static string TitleEmptyUserName
        {
            get { return ResourceManager.GetString("TitleEmptyUserName", Culture); }
        }

        internal static string TitleError
        {
            get { return ResourceManager.GetString("TitleError", Culture); }
        }

        internal static string TitleInvalidInstitution
        {
            get { return ResourceManager.GetString("TitleInvalidInstitution", Culture); }
        }

        internal static string TitleInvalidPassword
        {
            get { return ResourceManager.GetString("TitleInvalidPassword", Culture); }
        }

        internal static string TitleInvalidUserNameOrPassword
        {
            get { return ResourceManager.GetString("TitleInvalidUserNameOrPassword", Culture); }
        }

        internal static string TitleParseLowSpeedError
        {
            get { return ResourceManager.GetString("TitleParseLowSpeedError", Culture); }
        }

        internal static string TitlePasswordChangedSuccessfully
        {
            get { return ResourceManager.GetString("TitlePasswordChangedSuccessfully", Culture); }
        }

        internal static string TitlePasswordEmpty
        {
            get { return ResourceManager.GetString("TitlePasswordEmpty", Culture); }
        }

        internal static string TitlePasswordsDontMatch
        {
            get { return ResourceManager.GetString("TitlePasswordsDontMatch", Culture); }
        }

        internal static string TitleServerUnavailable
        {
            get { return ResourceManager.GetString("TitleServerUnavailable", Culture); }
        }
    }
}
