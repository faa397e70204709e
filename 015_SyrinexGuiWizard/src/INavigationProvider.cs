namespace Syrinex.Gui.Wizard
{
    /// <summary>
    /// Wizard probably shows buttons like 'Next' or 'Previous', 'Finish' etc. to the
    /// users, that will be often configured by specific conditions and will be stored
    /// on implementation of this interface.
    /// Relying parts will use the interface to configure the buttons.
    /// </summary>
    public interface INavigationProvider
    {
        /// <summary>
        /// Enables or disables a specific button.
        /// </summary>
        /// <param name="button">The button in question.</param>
        /// <param name="enabled">Enabled state.</param>
        void SetButtonEnabled(NavigationButtons button, bool enabled);
        /// <summary>
        /// Shows or hides a specific button.
        /// </summary>
        /// <param name="button">The button in question.</param>
        /// <param name="visible">Visible state.</param>
        void SetButtonVisible(NavigationButtons button, bool visible);
        /// <summary>
        /// Sets the label of a specific button.
        /// </summary>
        /// <param name="button">The button in question.</param>
        /// <param name="label">Label for the button.</param>
        void SetButtonLabel(NavigationButtons button, string label);
        /// <summary>
        /// Sets the input focus to the button in question.
        /// </summary>
        /// <param name="button">The button to activate.</param>
        void SetButtonFocus(NavigationButtons button);
    }
}
