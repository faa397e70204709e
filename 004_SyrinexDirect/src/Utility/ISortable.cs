/*
 * Contract that exposes a read-only string IndexName.
 */
namespace Syrinex.Direct.Utility
{
    public interface ISortable
    {
        string IndexName { get; }
    }
}
