namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    ///     Represents the enabled actions of <see cref="DataGrid"/> tool bar
    /// </summary>
    public enum DataGridToolBarAction
    {
        /// <summary>
        /// No icons will be displayed
        /// </summary>
        None,

        /// <summary>
        /// The <see cref="DataGrid.AddCommand"/> controls the add icon
        /// </summary>
        Add,

        /// <summary>
        /// The <see cref="DataGrid.AddCommand"/> and <see cref="DataGrid.RemoveCommand"/> control the add and remove icon
        /// </summary>
        AddRemove,

        /// <summary>
        /// The <see cref="DataGrid.AddCommand"/>, <see cref="DataGrid.RemoveCommand"/>, <see cref="DataGrid.MoveUpCommand"/> and
        /// <see cref="DataGrid.MoveDownCommand"/> control add, remove, move up and down icon.
        /// </summary>
        AddRemoveMove,

        /// <summary>
        /// The <see cref="DataGrid.RemoveCommand"/> controls the remove icon.
        /// </summary>
        Remove,

        /// <summary>
        /// The <see cref="DataGrid.RemoveCommand"/>, <see cref="DataGrid.MoveUpCommand"/> and <see cref="DataGrid.MoveDownCommand"/>
        /// control remove, move up and move down icon.
        /// </summary>
        RemoveMove,

        /// <summary>
        /// The <see cref="DataGrid.MoveUpCommand"/> and <see cref="DataGrid.MoveDownCommand"/> control move up and down icon.
        /// </summary>
        Move,
    }
}
