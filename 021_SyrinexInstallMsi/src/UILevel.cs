namespace Syrinex.Install.Msi
{
    /// <summary>
    /// Defines the different User interface levels.
    /// </summary>
    public enum UILevel
    {
        /// <summary>
        /// No User interface
        /// </summary>
        None = 2,

        /// <summary>
        /// Only Message boxes are displayed.
        /// </summary>
        Basic = 3,

        /// <summary>
        /// Reduced visibility of UI.
        /// </summary>
        Reduced = 4,

        /// <summary>
        /// Full UI.
        /// </summary>
        Full = 5,
    }
}
