/*
 * Enum with two modes, Include and Exclude, in the resource filters namespace.
 */
namespace Syrinex.EvvaDex.Resourcing.Filters {
    public enum OperationMode {
        Include,

        Exclude
    }
}
