/*
 * Holds a constant namespace URI string for announcement data.
 */
namespace Syrinex.Direct.Announcement
{
    public class Namespaces
    {
        public const string Announcement = "http://schemas.solnero.com/direct/announcement";
    }
}
