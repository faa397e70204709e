namespace Syrinex.Gui.Wizard
{
    /// <summary>
    /// Named source for various buttons that can be manipulated.
    /// </summary>
    public enum NavigationButtons
    {
        /// <summary>
        /// None comes first, so it is the enum's default value and names no button.
        /// </summary>
        None,
        Exit,
        Next,
        Previous,
        StartOver,
        Save,
        Back,
        Cancel,
    }
}
