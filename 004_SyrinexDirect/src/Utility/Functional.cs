/*
 * Generic delegates that take zero to four arguments and return TResult. They have Func's shape
 * but are distinct types, so instances don't convert implicitly to or from Func.
 */
namespace Syrinex.Direct.Utility
{
    public delegate TResult Function<TResult>();
    public delegate TResult Function<T, TResult>(T arg1);
    public delegate TResult Function<T1, T2, TResult>(T1 arg1, T2 arg2);
    public delegate TResult Function<T1, T2, T3, TResult>(T1 arg1, T2 arg2, T3 arg3);
    public delegate TResult Function<T1, T2, T3, T4, TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
}
