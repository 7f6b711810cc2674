namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the location type of a <see cref="DataGrid"/> horizontal scroll bar.
    /// </summary>
    public enum HorizontalScrollBarLocation
    {
        /// <summary>
        /// Represents the top of a <see cref="DataGrid"/> horizontal scroll bar positioning.
        /// </summary>
        Top,

        /// <summary>
        /// Represents the bottom of a <see cref="DataGrid"/> horizontal scroll bar positioning.
        /// </summary>
        Bottom
    }
}
