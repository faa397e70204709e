namespace Syrinex.Direct {
    /// <summary>
    /// Valid is the zero default.
    /// </summary>
    public enum UserStatus {
        Valid,
        Invalid,
        Locked,
        InvalidInstitution
    }
}
