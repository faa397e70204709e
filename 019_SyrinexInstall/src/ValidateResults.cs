/*
 * Validation outcomes, with Success as zero, followed by Warning and Fail.
 */
namespace Syrinex.Install
{
    public enum ValidateResults
    {
        Success = 0,
        Warning = 1,
        Fail = 2,
    }
}
