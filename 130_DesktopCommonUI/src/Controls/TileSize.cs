namespace Desktop.Common.UI.Controls
{
    /// <summary>
    /// The size of a <see cref="TileControl"/>.
    /// </summary>
    public enum TileSize
    {
        Small,
        Large
    }
}
