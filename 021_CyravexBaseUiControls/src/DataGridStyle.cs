namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents a <see cref="DataGrid"/> control style.
    /// </summary>
    public enum DataGridStyle
    {
        /// <summary>
        /// Represents a <see cref="DataGrid"/> control displaying a data grid with its detail
        /// binding support if supported, and a scrollbar, if needed.
        /// </summary>
        Normal,

        /// <summary>
        /// Represents the normal <see cref="DataGrid"/> control and thereafter, a checkbox support for
        /// multiple selection.
        /// </summary>
        /// <remarks>
        /// This style is being defined by default to the content of the columns of the <see cref="DataGrid"/>.
        /// Therefore, use <see cref="Normal"/> if you do not need multiple selection support.
        /// </remarks>
        Checkbox
    }
}
