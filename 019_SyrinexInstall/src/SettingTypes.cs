/*
 * How a setting is applied: replaced, inserted before or after, or removed. Replace is zero.
 */
namespace Syrinex.Install
{
    public enum SettingTypes
    {
        Replace = 0,
        InsertBefore = 1,
        InsertAfter = 2,
        Remove = 3,
    }
}
