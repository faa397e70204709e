/*
 * Plain data holder for a user name and password.
 */
namespace WELSAVO.AmountRecognition.EltalinAnywhere
{
    public class EltalinAnywhereUser
    {
        public string Name { get; set; }
        public string Password { get; set; }
    }
}
