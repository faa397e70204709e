/*
 * Creation contracts: one takes no argument and one takes a single argument of type T.
 */
namespace Syrinex.Direct.Utility
{
    public interface IFactory<TRESULT>
    {
        TRESULT Create();
    }

    public interface IFactory<T, TRESULT>
    {
        TRESULT Create(T arg);
    }
}
