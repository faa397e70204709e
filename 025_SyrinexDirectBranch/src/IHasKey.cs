namespace Syrinex.Direct.Branch {
    /// <summary>
    /// Provides for a unique key.
    /// </summary>
    internal interface IHasKey {
        /// <summary>
        /// Gets or sets the unique key.
        /// </summary>
        /// <value>The unique key.</value>
        string Key { get; set; }
    }
}
