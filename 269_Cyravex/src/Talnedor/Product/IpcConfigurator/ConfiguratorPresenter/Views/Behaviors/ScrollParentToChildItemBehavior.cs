/*
 * Scrolls the ScrollViewer found above a C1DataGrid to the row that shows a given item. When
 * ScrollToItem gets a new non-null value, the behavior finds the row whose DataItem is that same
 * object, makes the row's parent group visible, and scrolls to the row.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using C1.WPF.DataGrid;

using Cyravex.Windows;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Behaviors
{
    public class ScrollParentToChildItemBehavior
    {
        /// <summary>
        /// The callback runs only when the value changes, so setting the same item again does not
        /// scroll. The default value is false.
        /// </summary>
        public static readonly DependencyProperty ScrollToItemProperty = DependencyProperty.RegisterAttached("ScrollToItem", typeof(object), typeof(ScrollParentToChildItemBehavior), new PropertyMetadata(false, OnScrollToItemPropertyChanged));

        public static object GetScrollToItem(DependencyObject obj)
        {
            return obj.GetValue(ScrollToItemProperty);
        }

        public static void SetScrollToItem(DependencyObject obj, object value)
        {
            obj.SetValue(ScrollToItemProperty, value);
        }

        private static void OnScrollToItemPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            var newValue = args.NewValue;
            if (newValue == null)
            {
                return;
            }

            var dataGrid = depObj as C1DataGrid;
            if (dataGrid == null)
            {
                return;
            }

            var scrollViewer = dataGrid.TryFindParent<ScrollViewer>();
            if (scrollViewer == null)
            {
                return;
            }

            // == on object compares references, so an equal but distinct instance finds no row.
            var row = dataGrid.Rows.FirstOrDefault(row => row.DataItem == newValue);
            if (row == null)
            {
                return;
            }

            if (row.ParentGroup != null)
            {
                row.ParentGroup.GroupRowsVisibility = Visibility.Visible;
            }

            // Example: a row offset of 400 with a row header width of 20 scrolls to 380.
            scrollViewer.ScrollToVerticalOffset(row.VerticalOffset - dataGrid.RowHeaderWidth);
        }
    }
}
