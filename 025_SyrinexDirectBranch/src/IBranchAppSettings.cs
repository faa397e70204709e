namespace Syrinex.Direct.Branch {
    /// <summary>
    /// Represents the branch application configuration settings.
    /// </summary>
    public interface IBranchAppSettings {
        /// <summary>
        /// Gets the submit buffer interval.
        /// </summary>
        int SubmitBufferInterval { get; }
        /// <summary>
        /// Gets a value indicating whether submit buffer is enabled.
        /// </summary>
        bool SubmitBufferEnabled { get; }
        /// <summary>
        /// Gets a value indicating whether logging is enabled.
        /// </summary>
        bool EnableLogging { get; }
        /// <summary>
        /// Gets a value indicating whether support mode is enabled.
        /// </summary>
        bool SupportMode { get; }
        /// <summary>
        /// Gets a value indicating whether to preserve capture item XML.
        /// </summary>
        bool PreserveXCaptureItemXML { get; }
        /// <summary>
        /// Gets a value indicating whether transaction support is enabled.
        /// </summary>
        bool EnableTransactionSupport { get; }
        /// <summary>
        /// Gets the default virtual item location.
        /// </summary>
        Direct.Gui.Forms.VirtualItemForm.ItemPlacement DefaultVirtualItemLocation { get; }
    }
}
