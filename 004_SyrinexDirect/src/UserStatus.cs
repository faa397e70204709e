/*
 * User validation outcomes; Ok, Successful and Validated all alias Valid.
 */
namespace Syrinex.Direct {
    public enum UserStatus {
        Valid,
        Invalid,
        Locked,
        InvalidInstitution,
        InvalidUser = Invalid,
        LockedUser = Locked,
        Ok = Valid,
        Successful = Valid,
        Validated = Valid
    }
}
