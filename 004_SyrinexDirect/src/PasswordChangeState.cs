/*
 * Outcome of a password change; Success and Changed alias Sucess.
 */
namespace Syrinex.Direct
{
    public enum PasswordChangeState
    {
        Failed,
        Sucess,
        InvalidPassword,
        Success = Sucess,
        Changed = Sucess
    }
}
