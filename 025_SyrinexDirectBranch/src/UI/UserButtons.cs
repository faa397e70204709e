namespace Syrinex.Direct.Branch.UI {
    /// <summary>
    /// Represents the user buttons.
    /// </summary>
    public enum UserButtons {
        /// <summary>
        /// The extract button.
        /// </summary>
        Extract,
        /// <summary>
        /// The import button.
        /// </summary>
        Import,
        /// <summary>
        /// The open button.
        /// </summary>
        Open,
        /// <summary>
        /// The new button.
        /// </summary>
        New,
        /// <summary>
        /// The download button.
        /// </summary>
        Download,
    }
}
