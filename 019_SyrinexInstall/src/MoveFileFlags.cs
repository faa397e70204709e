/*
 * Move options as single bits that combine with |, so ReplaceExisting|DelayUntilReboot is 5.
 */
namespace Syrinex.Install
{
    public enum MoveFileFlags
    {
        ReplaceExisting = 0x00000001,
        CopyAllowed = 0x00000002,
        DelayUntilReboot = 0x00000004,
        WriteThrough = 0x00000008
    }
}
