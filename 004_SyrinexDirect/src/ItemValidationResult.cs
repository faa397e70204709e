/*
 * Outcomes of checking an item against type limits, with Valid as zero.
 */
namespace Syrinex.Direct {
    public enum ItemValidationResult {
        Valid,
        ExceedsLimitForType,
        TypeNotAllowed,
        ZeroLimitForType
    }
}
