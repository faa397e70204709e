namespace Syrinex.Direct.DepositGateway.Services.EmailNotifications.Configuration
{
    #region Namespaces

    using System.Configuration;
    using System.IO;

    #endregion Namespaces

    /// <summary>
    /// PasswordResetNotificationSettings configuration section 
    /// inside ProviderSpecificSettings
    /// </summary>
    public class PasswordResetNotificationSettingsData : ConfigurationSection
    {
        #region Private Constant(s)

        /// <summary>
        /// Holds Message Subject parameter
        /// </summary>
        private const string messageSubject = "MessageSubject";

        /// <summary>
        /// Holds Message Body parameter
        /// </summary>
        private const string messageBodyXsl = "MessageBodyXsl";

        #endregion Private Constant(s)

        #region Private Variables

        /// <summary>
        /// Cached file contents; empty until MessageBodyXsl is first read.
        /// </summary>
        private string _messageBodyXsl = string.Empty;

        #endregion Private Variables

        #region Public Property(ies)

        /// <summary>
        /// Holds xsl that will be used to format the Password Reset messages.  XSL
        /// is expected to conform to the MessageXML schema specified by Notification.
        /// </summary>
        [ConfigurationProperty(
             messageBodyXsl,
            DefaultValue = "false",
            IsRequired = true)]
        public string MessageBodyXsl
        {
            get
            {
                // The configured value is a file path; the getter returns that file's contents,
                // not the path.
                if (null == this[messageBodyXsl])
                    return string.Empty;

                // The file is read once and then cached; an empty file is read again on each call.
                // A missing file makes File.OpenText throw.
                if (string.IsNullOrEmpty(_messageBodyXsl))
                {
                    // open the file
                    using (StreamReader sr = File.OpenText(this[messageBodyXsl].ToString()))
                    {
                        _messageBodyXsl = sr.ReadToEnd(); // contains the file
                    }
                }

                return _messageBodyXsl;
            }
            set
            {
                this[messageBodyXsl] = value;
            }
        }
        /// <summary>
        /// Message Subject
        /// </summary>
        [ConfigurationProperty(
            messageSubject,
            DefaultValue = "false",
            IsRequired = true)]
        public string MessageSubject
        {
            get
            {
                if (null == this[messageSubject])
                    return string.Empty;

                return this[messageSubject].ToString();
            }
            set
            {
                this[messageSubject] = value;
            }
        }

        #endregion Public Property(ies)
    }
}
