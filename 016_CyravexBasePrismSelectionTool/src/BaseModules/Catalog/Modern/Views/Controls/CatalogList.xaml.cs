/*
 * A WPF user control that shows a catalog through bindable dependency properties and reports the
 * list's selection back through SelectedItemIndex. When the list box loads, it scrolls to the
 * first pre-selected catalog item. Each selection change copies the list box's index into
 * SelectedItemIndex, which binds two-way by default, so the new index reaches the bound source.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Controls
{
    /// <summary>
    /// Interaktionslogik für CatalogList.xaml
    /// </summary>
    public partial class CatalogList : UserControl
    {
        public static readonly DependencyProperty CatalogItemsProperty =
            DependencyProperty.Register(nameof(CatalogItems), typeof(IEnumerable), typeof(CatalogList),
                new PropertyMetadata(null));

        public static readonly DependencyProperty SelectItemCommandProperty =
            DependencyProperty.RegisterAttached(nameof(SelectItemCommand), typeof(ICommand), typeof(CatalogList),
                new PropertyMetadata(default(ICommand)));

        public static readonly DependencyProperty ShowCompareProperty =
            DependencyProperty.RegisterAttached(nameof(ShowCompare), typeof(bool), typeof(CatalogList), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowInfoCommandProperty =
            DependencyProperty.RegisterAttached(nameof(ShowInfoCommand), typeof(ICommand), typeof(CatalogList),
                new PropertyMetadata(default(ICommand)));

        /// <summary>
        /// The default of -1 means no selection. BindsTwoWayByDefault lets a binding with no Mode
        /// write changes back to its source. Journal keeps the value in the navigation journal.
        /// </summary>
        public static readonly DependencyProperty SelectedItemIndexProperty =
            DependencyProperty.RegisterAttached(nameof(SelectedItemIndex), typeof(int), typeof(CatalogList),
                new FrameworkPropertyMetadata(-1,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public CatalogList()
        {
            InitializeComponent();
        }

        public IEnumerable CatalogItems
        {
            get => (IEnumerable)GetValue(CatalogItemsProperty);
            set => SetValue(CatalogItemsProperty, value);
        }

        [Bindable(true)]
        public int SelectedItemIndex
        {
            get => (int)GetValue(SelectedItemIndexProperty);
            set => SetValue(SelectedItemIndexProperty, value);
        }

        public ICommand SelectItemCommand
        {
            get => (ICommand)GetValue(SelectItemCommandProperty);
            set => SetValue(SelectItemCommandProperty, value);
        }
        
        public bool ShowCompare
        {
            get => (bool)GetValue(ShowCompareProperty);
            set => SetValue(ShowCompareProperty, value);
        }

        public ICommand ShowInfoCommand
        {
            get => (ICommand)GetValue(ShowInfoCommandProperty);
            set => SetValue(ShowInfoCommandProperty, value);
        }

        /// <summary>
        /// Items are checked in order and only the first CatalogItemViewModel with IsPreSelect set
        /// is scrolled into view. If the sender is not a ListBox, nothing happens.
        /// </summary>
        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs args)
        {
            if (sender is not ListBox lb)
                return;

            foreach (var item in lb.Items)
            {
                if (item is CatalogItemViewModel { IsPreSelect: true } catalogItemViewModel)
                {
                    lb.ScrollIntoView(catalogItemViewModel);
                    break;
                }
            }
        }

        /// <summary>
        /// An index of -1, which happens when the selection is cleared, is skipped.
        /// SelectedItemIndex therefore keeps the last valid index: clearing after selecting index 3
        /// leaves it at 3.
        /// </summary>
        private void Selector_OnIpcPerformaceSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is not ListBox { SelectedIndex: > -1 } lb)
            {
                return;
            }

            SelectedItemIndex = lb.SelectedIndex;
        }

        /// <summary>
        /// Uses the same rule as the handler above, ignoring -1 so that a cleared selection never
        /// resets SelectedItemIndex.
        /// </summary>
        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is not ListBox {SelectedIndex: > -1} lb)
            {
                return;
            }

            SelectedItemIndex = lb.SelectedIndex;
        }

        /// <summary>
        /// Marking the event handled stops the bubbling mouse event at this element, so ancestor
        /// handlers registered without handledEventsToo do not run.
        /// </summary>
        private void CatalogConfiguratorItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
