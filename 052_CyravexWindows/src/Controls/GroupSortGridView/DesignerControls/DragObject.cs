namespace Cyravex.Windows.Controls.GroupSortGridView.DesignerControls
{
    /// <summary>
    /// Data of a grouping drag from the list view's column header to the designer canvas: the XAML of the
    /// element that the canvas shows for the group.
    /// </summary>
    public class DragObject
    {
        public string Xaml { get; set; }

        /// <summary>
        /// gets or sets the size the canvas gives the group element (null: its natural size)
        /// </summary>
        public System.Windows.Size? DesiredSize { get; set; }
    }
}
