namespace Syrinex.Direct.Branch
{
    /// <summary>
    /// Specify how the form will be updated.
    /// </summary>
    public enum FormAction
    {
        /// <summary>
        /// Update the form to represent the current MenuConfig.  This method
        /// can be called at form start up to set how the form should look
        /// and behave based on the MenuConfig.  It can also be called any time
        /// after that to refresh the form based on a new MenuConfig.  This 
        /// method is called if CaptureConfig.MenuConfigUpdated is triggered
        /// and the interface is refreshed.
        /// </summary>
        ApplyMenuConfig,

        /// <summary>
        /// Puts the form in a state to remake an image capture item because of
        /// a reject or a repair.  This method is called in response to
        /// CaptureConfig.InvalidImagesDetected event.
        /// </summary>
        BeginRejectRepair,

        /// <summary>
        /// Cancels the current capture run.  This method is called in response
        /// to CaptureConfig.CaptureCancel event.
        /// </summary>
        CaptureCancel,

        /// <summary>
        /// Updates the form UI to correspond the fact a capture run is now running.
        /// </summary>
        CaptureRunActive,

        /// <summary>
        /// Updates the form UI to correspond the fact no capture run is running.
        /// </summary>
        CaptureRunNotActive,

        /// <summary>
        /// Puts the form in a state to remake an image capture item because of
        /// a reject or a repair (done).  This method is called in response to
        /// CaptureConfig.InvalidImagesDetected event.
        /// </summary>
        EndRejectRepair,

        /// <summary>
        /// Starts a rescan with administrator rights - the administrator is the only one
        /// with rights to overwrite an image with a new scan.
        /// </summary>
        AdminRescanActive,

        /// <summary>
        /// Restore UI to default mode.
        /// </summary>
        AdminRescanNotActive,

        /// <summary>
        /// Initializes the form either the first time or after display settings are changed.  
        /// FormLoad event will automatically call FormInitialize.
        /// </summary>
        FormInitialize,

        /// <summary>
        /// Submits the error.
        /// </summary>
        SubmitError,

        /// <summary>
        /// Replaces the image.
        /// </summary>
        ReplaceImageActive,

        /// <summary>
        /// Brings the system back to its default state (while replacing an image).
        /// </summary>
        ReplaceImageNotActive,

        /// <summary>
        /// Detects when a new image is captured while in Replace Image mode (an event triggered by the scanner)
        /// </summary>
        InsertActive,

        /// <summary>
        /// Scanner is no longer in replace/insert mode
        /// </summary>
        InsertNotActive
    }
   
    /// <summary>
    /// Specify the location of each region in the form layout.
    /// </summary>
    public enum BranchFormPane
    {
        /// <summary>
        /// None of the choices below.
        /// </summary>
        None,

        /// <summary>
        /// A display area for the Front Image
        /// </summary>
        FrontImage,

        /// <summary>
        /// A display area for the Back Image
        /// </summary>
        BackImage,

        /// <summary>
        /// Analysis area, image data (MICR, etc.) is displayed here
        /// </summary>
        Analysis,

        /// <summary>
        /// An area displaying captured items in a grid form
        /// </summary>
        ItemsGrid,

        /// <summary>
        /// Can be used to display ExplorerBar in alternative sets
        /// </summary>
        ExplorerBar
    }
}
