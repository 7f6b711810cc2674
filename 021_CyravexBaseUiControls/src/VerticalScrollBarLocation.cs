namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the location type of a <see cref="DataGrid"/> vertical scroll bar.
    /// </summary>
    public enum VerticalScrollBarLocation
    {
        /// <summary>
        /// Represents the left of a <see cref="DataGrid"/> vertical scroll bar positioning.
        /// </summary>
        Left,

        /// <summary>
        /// Represents the right of a <see cref="DataGrid"/> vertical scroll bar positioning.
        /// </summary>
        Right
    }
}
