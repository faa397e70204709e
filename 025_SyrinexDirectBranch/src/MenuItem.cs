namespace Syrinex.Direct.Branch {
    /// <summary>
    /// Represents the different main and context menu items.
    /// </summary>
    public enum MenuItem {
        /// <summary>
        /// The capture item.
        /// </summary>
        Capture,
        /// <summary>
        /// The cancel capture item.
        /// </summary>
        CaptureCancel,
        /// <summary>
        /// The reject/repair item.
        /// </summary>
        RejectRepair,
        /// <summary>
        /// The submit item.
        /// </summary>
        Submit,
        /// <summary>
        /// The admin rescan item.
        /// </summary>
        AdminRescan,
        /// <summary>
        /// The review runs item.
        /// </summary>
        ReviewRuns,
        /// <summary>
        /// The reports item.
        /// </summary>
        Reports,
        /// <summary>
        /// The end of day item.
        /// </summary>
        EndOfDay,
        /// <summary>
        /// The processing date item.
        /// </summary>
        ProcessingDate,
        /// <summary>
        /// The select branch item.
        /// </summary>
        SelectBranch,
        /// <summary>
        /// The log out/log in item.
        /// </summary>
        LogoutLogin,
        /// <summary>
        /// The transaction details item.
        /// </summary>
        TransactionDetails,
        /// <summary>
        /// The next transaction item.
        /// </summary>
        NextTransaction,
        /// <summary>
        /// The previous transaction item.
        /// </summary>
        PreviousTransaction,
        /// <summary>
        /// The zoom in item.
        /// </summary>
        ZoomIn,
        /// <summary>
        /// The zoom out item.
        /// </summary>
        ZoomOut,
        /// <summary>
        /// The refresh item.
        /// </summary>
        Refresh,
        /// <summary>
        /// The rotate clockwise item.
        /// </summary>
        RotateClockwise,
        /// <summary>
        /// The rotate counter clockwise item.
        /// </summary>
        RotateCounterClockwise,
        /// <summary>
        /// The turn image item.
        /// </summary>
        TurnImage,
        /// <summary>
        /// The save image item.
        /// </summary>
        SaveImage,
        /// <summary>
        /// The gray scale item.
        /// </summary>
        Grayscale,
        /// <summary>
        /// The override item.
        /// </summary>
        Override,
        /// <summary>
        /// The virtual item item.
        /// </summary>
        VirtualItem,
        /// <summary>
        /// The insert item.
        /// </summary>
        Insert,
        /// <summary>
        /// The replace image item.
        /// </summary>
        ReplaceImage,
        /// <summary>
        /// The cut item.
        /// </summary>
        Cut,
        /// <summary>
        /// The paste item.
        /// </summary>
        Paste,
        /// <summary>
        /// The remove item.
        /// </summary>
        Remove,
        /// <summary>
        /// The dup review item.
        /// </summary>
        DupReview,
        /// <summary>
        /// The grid filter items item.
        /// </summary>
        GridFilterItems,
        /// <summary>
        /// The re-initialize scanner item.
        /// </summary>
        ReInitializeScanner,
        /// <summary>
        /// The about item.
        /// </summary>
        About,
        /// <summary>
        /// The cut paste button item.
        /// </summary>
        CutPasteButton,
        /// <summary>
        /// The register item.
        /// </summary>
        Register,
        /// <summary>
        /// The change password item.
        /// </summary>
        ChangePassword,
        /// <summary>
        /// The messages item.
        /// </summary>
        Messages,
        /// <summary>
        /// The extract toolbar item.
        /// </summary>
        ExtractToolbar,
        /// <summary>
        /// The import toolbar item.
        /// </summary>
        ImportToolbar,
        /// <summary>
        /// The extract action item.
        /// </summary>
        ExtractAction,
        /// <summary>
        /// The import action item.
        /// </summary>
        ImportAction,
        /// <summary>
        /// The capture action item.
        /// </summary>
        CaptureAction,
        /// <summary>
        /// The message action item.
        /// </summary>
        MessageAction,
        /// <summary>
        /// The reports action item.
        /// </summary>
        ReportsAction,
        /// <summary>
        /// The review action item.
        /// </summary>
        ReviewAction,
        /// <summary>
        /// The extract open item.
        /// </summary>
        ExtractOpen,
        /// <summary>
        /// The extract new item.
        /// </summary>
        ExtractNew,
        /// <summary>
        /// The extract refresh item.
        /// </summary>
        ExtractRefresh,
        /// <summary>
        /// The extract extract item.
        /// </summary>
        ExtractExtract,
        /// <summary>
        /// The import open item.
        /// </summary>
        ImportOpen,
        /// <summary>
        /// The import import item.
        /// </summary>
        ImportImport,
        /// <summary>
        /// The import close item.
        /// </summary>
        ImportClose,
        /// <summary>
        /// The activate extract item.
        /// </summary>
        ActivateExtract,
        /// <summary>
        /// The activate import item.
        /// </summary>
        ActivateImport,
        /// <summary>
        /// The activate capture item.
        /// </summary>
        ActivateCapture,
        /// <summary>
        /// The activate reports item.
        /// </summary>
        ActivateReports,
        /// <summary>
        /// The activate review item.
        /// </summary>
        ActivateReview,
        /// <summary>
        /// The activate messages item.
        /// </summary>
        ActivateMessages,
        /// <summary>
        /// The extract close item.
        /// </summary>
        ExtractClose
    }
}
