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
        Thumbnail
    }
}
