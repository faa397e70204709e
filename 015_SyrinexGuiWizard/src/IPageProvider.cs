namespace Syrinex.Gui.Wizard
{
    /// <summary>
    /// Wizard probably shows pages, or pane for making a selection etc. to the user.
    /// Relying parts will use the interface to set these various pages,
    /// but without any assumption of concrete type in standardized way.
    /// </summary>
    public interface IPageProvider
    {
        /// <summary>
        /// Current section together with page under processing.
        /// </summary>
        string SectionTitle
        {
            // Settable, so the provider can change the section title separately from the page
            // shown under it.
            get; set;
        }
        /// <summary>
        /// Shows the given page.
        /// </summary>
        /// <param name="page">Page to be shown.</param>
        void SetPage(IPage page);
    }
}
