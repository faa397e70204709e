/*
 * Password expiry state: normal, warning or must change, each with alias names.
 */
namespace Syrinex.Direct {
    public enum PasswordState {
        Normal,
        Warn,
        MustChange,
        Warning = Warn,
        PendingExpiration = Warn,
        Expired = MustChange,
        Expire = MustChange
    }
}
