namespace Syrinex.EvvaDex
{
    /// <summary>
    /// How an image view scales its image to the view.
    /// </summary>
    public enum DisplayFit
    {
        Normal,
        BestFit,
        FitWidth,
        FitHeight,
        BestFitUsingOriginalSize,
        Custom,
        FitAll,
        NoScale,
        Both,
        Horizontal,
        Vertical,
        SizePreserveRatio
    }
}
