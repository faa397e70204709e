namespace Syrinex.Direct.Branch {
    /// <summary>
    /// Represents the different main menu groups.
    /// </summary>
    public enum MenuGroup {
        /// <summary>
        /// The file menu group.
        /// </summary>
        File,
        /// <summary>
        /// The view menu group.
        /// </summary>
        View,
        /// <summary>
        /// The capture menu group.
        /// </summary>
        Capture,
        /// <summary>
        /// The admin menu group.
        /// </summary>
        Admin,
        /// <summary>
        /// The transaction menu group.
        /// </summary>
        Transaction,
        /// <summary>
        /// The image menu group.
        /// </summary>
        Image,
        /// <summary>
        /// The items menu group.
        /// </summary>
        Items,
        /// <summary>
        /// The help menu group.
        /// </summary>
        Help,
    }
}
