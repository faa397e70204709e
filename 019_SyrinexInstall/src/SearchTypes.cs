/*
 * How a search term is read: as plain text (0) or as an XPath (1).
 */
namespace Syrinex.Install
{
    public enum SearchTypes
    {
        Text = 0,
        XPath = 1
    }
}
