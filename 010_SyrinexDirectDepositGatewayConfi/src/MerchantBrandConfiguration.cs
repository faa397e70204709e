using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// describes settings related to the portal and smart terminal:
    /// branding info such as merchant logo or custom messages and some links found on the login page
    /// </summary>
    [XmlType(Namespace = ConfigurationObjectBase.Namespace)]
    public class MerchantBrandConfiguration : XmlExtendable
    {
        public MerchantBrandConfiguration()
        {
        }
        /// <summary>
        /// These three links have no backing field and start as null, like the other members of
        /// this class.
        /// </summary>
        public string TrainingUrl { get; set; }
        public string SupportLinkURL { get; set; }
        public string SupportLinkText { get; set; }
        /// <summary>
        /// specify a new title for the applications 
        /// </summary>
        public string ApplicationTitle { get { return _applicationTitle; } set { _applicationTitle = value; } }
        /// <summary>
        /// specify a replacement for the welcome message on the login page
        /// </summary>
        public string LoginNoticeText { get { return _loginNoticeText; } set { _loginNoticeText = value; } }
        /// <summary>
        /// specify a URL for an html page to replace the welcome message on the login page
        /// </summary>
        public string LoginMessageUrl { get { return _loginMessageUrl; } set { _loginMessageUrl = value; } }
        /// <summary>
        /// specify a URL for an html page to replace the content of the home page
        /// </summary>
        public string HomeMessageUrl { get { return _homeMessageUrl; } set { _homeMessageUrl = value; } }
        /// <summary>
        /// specify a URL for an html page for registering new users.
        /// </summary>
        public string CreateMessageUrl { get { return _createMessageUrl; } set { _createMessageUrl = value; } }
        /// <summary>
        /// if a custom format this repalces the Direct logo on the login screen
        /// </summary>
        public byte[] SplashImage { get { return _splashImage; } set { _splashImage = value; } }
        /// <summary>
        /// if a custom format this repalces the Direct logo in the upper left corner of the portal.
        /// </summary>
        public byte[] DirectMerchantIcon { get { return _directMerchantIcon; } set { _directMerchantIcon = value; } }
        /// <summary>
        /// The message that is injected on the home page. Might be presented as an alert.
        /// </summary>
        public byte[] HomeMessage { get { return _homeMessage; } set { _homeMessage = value; } }
        private string _applicationTitle;
        private string _loginNoticeText;
        private string _loginMessageUrl;
        private string _homeMessageUrl;
        private string _createMessageUrl;
        /// <summary>
        /// Image and message bytes are held as given; null means no replacement content was
        /// provided.
        /// </summary>
        private byte[] _splashImage;
        private byte[] _directMerchantIcon;
        private byte[] _homeMessage;
    }
}
