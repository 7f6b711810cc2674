namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Describes the navigation direction of the <see cref="SearchBar"/> control.
    /// </summary>
    internal enum SearchDirection
    {
        /// <summary>
        /// Looking backwards in the text document.
        /// </summary>
        Up,

        /// <summary>
        /// Looking forwards in the text document.
        /// </summary>
        Down
    }
}
