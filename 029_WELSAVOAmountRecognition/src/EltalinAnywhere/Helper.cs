using System.Configuration;

namespace WELSAVO.AmountRecognition.EltalinAnywhere
{
    /// <summary>
    /// Reads the user-name credentials of the EltalinAnywhere service from the
    /// "EltalinAnywhereUser" and "EltalinAnywherePassword" app settings.
    /// </summary>
    public static class Helper
    {
        public static EltalinAnywhereUser GetCredentials()
        {
            return new EltalinAnywhereUser
            {
                Name = ConfigurationManager.AppSettings["EltalinAnywhereUser"],
                Password = ConfigurationManager.AppSettings["EltalinAnywherePassword"]
            };
        }
    }
}
