/*
 * Code-behind for a filter button control that exposes two commands and an active-filter count as
 * bindable dependency properties, plus a bubbling FilterButtonClick routed event that the click
 * handler raises.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.Common.Controls
{
    public partial class FilterButton : DockPanel
    {
        /// <summary>
        /// Registered without metadata, so the command is null until it is bound or set.
        /// </summary>
        public static readonly DependencyProperty FilterButtonCommandProperty =
            DependencyProperty.Register("FilterButtonCommand", typeof(ICommand), typeof(FilterButton));

        public static readonly DependencyProperty DeleteAllFilterCommandProperty =
            DependencyProperty.Register("DeleteAllFilterCommand", typeof(ICommand), typeof(FilterButton));
        
        /// <summary>
        /// Bubble routing lets containers above the button handle the click through
        /// FilterButtonClick or AddHandler.
        /// </summary>
        public static readonly RoutedEvent FilterButtonClickEvent =
            EventManager.RegisterRoutedEvent("FilterButtonClick", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(FilterButton));

        /// <summary>
        /// No default is given, so the count starts at the int default of zero, which also keeps
        /// the cast in the getter from failing on an unset value.
        /// </summary>
        public static readonly DependencyProperty ActiveFilterCountProperty =
            DependencyProperty.Register("ActiveFilterCount", typeof(int), typeof(FilterButton));

        public FilterButton()
        {
            this.InitializeComponent();
        }

        public ICommand FilterButtonCommand
        {
            get
            {
                return (ICommand) GetValue(FilterButtonCommandProperty);
            }
            set
            {
                SetValue(FilterButtonCommandProperty, value);
            }
        }
        
        public ICommand DeleteAllFilterCommand
        {
            get
            {
                return (ICommand) GetValue(DeleteAllFilterCommandProperty);
            }
            set
            {
                SetValue(DeleteAllFilterCommandProperty, value);
            }
        }

        public event RoutedEventHandler FilterButtonClick
        {
            add { AddHandler(FilterButtonClickEvent, value); }
            remove { RemoveHandler(FilterButtonClickEvent, value); }
        }

        private void FilterButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The args carry no source, so RaiseEvent sets this control as the source; handlers
            // see the FilterButton, not the inner element that was clicked.
            RaiseEvent(new RoutedEventArgs(FilterButtonClickEvent));
        }

        public int ActiveFilterCount
        {
            get => (int)GetValue(ActiveFilterCountProperty);
            set => SetValue(ActiveFilterCountProperty, value);
        }
    }
}
