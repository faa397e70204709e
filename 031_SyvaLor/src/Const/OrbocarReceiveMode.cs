/*
 * Two receive modes: Blocking is 0 and NonBlocking is 1.
 */
namespace SyvaLor.Const
{
    public class OrbocarReceiveMode
    {
        public const int Blocking = 0;
        public const int NonBlocking = 1;
    }
}
