using System.Windows;

namespace Cyravex.Windows.Controls.GroupSortGridView.GridViewControls
{
    /// <summary>
    /// Attached state of a column header during a column drag: IsUnderDragCursor is true while the dragged
    /// column is over it, so that header styles can mark the drop place.
    /// </summary>
    public static class ListViewColumnHeaderDragState
    {
        public static readonly DependencyProperty IsUnderDragCursorProperty = DependencyProperty.RegisterAttached(
            "IsUnderDragCursor", typeof(bool), typeof(ListViewColumnHeaderDragState), new UIPropertyMetadata(false));

        public static bool GetIsUnderDragCursor(DependencyObject header)
        {
            return (bool)header.GetValue(IsUnderDragCursorProperty);
        }

        public static void SetIsUnderDragCursor(DependencyObject header, bool value)
        {
            header.SetValue(IsUnderDragCursorProperty, value);
        }
    }
}
