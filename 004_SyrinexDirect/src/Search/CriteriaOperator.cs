/*
 * Comparison operators for search criteria, with Equal as the default.
 */
namespace Syrinex.Direct.Search
{
    public enum CriteriaOperator
    {
        Equal,
        Greater,
        Less,
        GreaterOrEqual,
        LessOrEqual,
        NotEqual
    }
}
