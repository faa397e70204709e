/*
 * Sources an input value can come from, with XmlFile as the zero default.
 */
namespace Syrinex.Install
{
    public enum InputType
    {
        XmlFile = 0,
        SystemCFG = 1,
        AppConfig = 2,
        WebConfig = 3,
        SQL = 4,
        Literal = 5,
    }
}
