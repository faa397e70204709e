/*
 * Declares three delegate types: two without parameters and one taking a single string.
 */
namespace DLLWrapperTest
{
    public delegate void DisableComponentsCallback();
    public delegate void EnableComponentsCallback();
    public delegate void SetTextCallback(string text);
}
