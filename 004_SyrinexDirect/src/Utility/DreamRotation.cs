/*
 * Four orientation choices valued 0 to 3, where NoRotation is an alias of None.
 */
namespace Syrinex.Direct.Utility
{
    public enum DreamRotation
    {
        None,
        Rotate180,
        SwitchFrontBack,
        Rotate180AndSwitchFrontBack,
        NoRotation = None
    }
}
