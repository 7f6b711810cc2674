/*
 * Code-behind for a WPF user control whose data grid starts editing as soon as a cell gets focus.
 * The focus handler first puts the grid into edit mode. It then searches the cell's visual tree
 * depth-first for the first Control and gives it keyboard focus, so input goes straight to the
 * cell's editor.
 */
namespace Cyravex.SelectionTool.Product.DeviceTag.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public partial class TagsView : UserControl
    {
        #region Constructor

        public TagsView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Enter edit mode when a cell gets focus and focus the first control within.
        /// </summary>
        private void DataGrid_CellGotFocus(object sender, RoutedEventArgs e)
        {
            // Focus events bubble up from elements inside the cell as well. Reacting only when the
            // cell itself is the source keeps the handler from running again after focus moves
            // into the editor.
            if (e.OriginalSource.GetType() != typeof(DataGridCell)) return;
            ((DataGrid)sender).BeginEdit(e);
            // Edit mode starts before the search so the cell's editing content is in place when
            // its children are walked. If no Control is found, the null-conditional skips the
            // Focus call.
            GetFirstChildByType<Control>(e.OriginalSource as DataGridCell)?.Focus();
        }

        #endregion

        private static T GetFirstChildByType<T>(DependencyObject prop) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(prop); i++)
            {
                var child = VisualTreeHelper.GetChild(prop, i);
                if (child is T objectOfType) return objectOfType;
                // Depth-first: a child's whole subtree is searched before its next sibling, and
                // the first match in that order is returned. Null means no descendant of type T
                // exists.
                objectOfType = GetFirstChildByType<T>(child);
                if (objectOfType != null) return objectOfType;
            }
            return null;
        }
    }
}
