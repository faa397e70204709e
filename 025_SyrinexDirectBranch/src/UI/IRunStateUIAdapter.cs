namespace Syrinex.Direct.Branch.UI {
    /// <summary>
    /// Provides access to run state UI information. 
    /// </summary>
    public interface IRunStateUIAdapter {
        /// <summary>
        /// Gets the description for the specified <paramref name="state"/>.
        /// </summary>
        /// <param name="state">The <see cref="Extract.RunViewState"/>.</param>
        /// <returns>The description.</returns>
        string GetDescription(Extract.RunViewState state);
        /// <summary>
        /// Gets the name for the specified <paramref name="state"/>.
        /// </summary>
        /// <param name="state">The <see cref="Extract.RunViewState"/>.</param>
        /// <returns>The name.</returns>
        string GetName(Extract.RunViewState state);
    }
}
