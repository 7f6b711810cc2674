using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Controls.GroupSortGridView.GridViewControls
{
    /// <summary>
    /// Column of a <see cref="GroupSortAdornerListView"/>: the property its header click sorts by, the property
    /// that dragging its header groups by (empty: the column can only be reordered) and whether the list is
    /// sorted by it at start.
    /// </summary>
    public class GroupSortGridViewColumn : GridViewColumn
    {
        public static readonly DependencyProperty SortPropertyNameProperty = DependencyProperty.Register(
            nameof(SortPropertyName), typeof(string), typeof(GroupSortGridViewColumn), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty GroupPropertyNameProperty = DependencyProperty.Register(
            nameof(GroupPropertyName), typeof(string), typeof(GroupSortGridViewColumn), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty IsDefaultSortColumnProperty = DependencyProperty.Register(
            nameof(IsDefaultSortColumn), typeof(bool), typeof(GroupSortGridViewColumn), new PropertyMetadata(false));

        public string SortPropertyName
        {
            get => (string)GetValue(SortPropertyNameProperty);
            set => SetValue(SortPropertyNameProperty, value);
        }

        public string GroupPropertyName
        {
            get => (string)GetValue(GroupPropertyNameProperty);
            set => SetValue(GroupPropertyNameProperty, value);
        }

        public bool IsDefaultSortColumn
        {
            get => (bool)GetValue(IsDefaultSortColumnProperty);
            set => SetValue(IsDefaultSortColumnProperty, value);
        }
    }
}
