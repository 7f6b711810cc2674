namespace Cyravex.Base.Services.Graphics
{
    /// <summary>
    /// Image variants used when no real graphic exists.
    /// </summary>
    public enum FallbackImageTypes
    {
        Article,
        Device,
        Unknown,
        Normal,
        Thumbnail,

        // The kinds 016's graphic areas and 077's graphic service ask for.
        None,
        DeviceView,
        Category,
        Overview,
        TradingPlatform,
        Standard,
        ArticleGroup,
        NeutralDefault,
        Network,
        NoAccess
    }
}
