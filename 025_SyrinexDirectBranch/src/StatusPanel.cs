namespace Syrinex.Direct.Branch {
    /// <summary>
    /// Represents the different status panels.
    /// </summary>
    public enum StatusPanel {
        /// <summary>
        /// The user name panel.
        /// </summary>
        User,
        /// <summary>
        /// The institution name panel.
        /// </summary>
        Institution,
        /// <summary>
        /// The branch name panel.
        /// </summary>
        Branch,
        /// <summary>
        /// The date panel.
        /// </summary>
        Date,
        /// <summary>
        /// The message area panel.
        /// </summary>
        Message,
        /// <summary>
        /// The engine status panel.
        /// </summary>
        EngineStatus,
    }
}
