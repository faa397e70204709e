/*
 * Kinds of install component; Sql is an alias for Data, so both names share the value 3 and
 * compare equal.
 */
namespace Syrinex.Install
{
    public enum ComponentTypes
    {
        Windows = 0,
        Service = 1,
        Web = 2,
        Data = 3,
        Reporting = 4,
        Hotfix = 5,
        Zip = 6,
        GCWS = 7,
        Porting = 8,
        DatabaseChangeDeployment = 9,
        Logging = 10,
        NodeController = 11,
        Sql = Data
    }
}
