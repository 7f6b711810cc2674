/*
 * Backs a view whose filter button reports clicks to outer elements in two ways: a bindable
 * command property and a bubbling routed event. The click handler re-raises each click as this
 * view's own FilterButtonClick event.
 */
using System.Windows;

namespace Desktop.Motor.UI.Frontend.Common.Views
{
    /// <summary>
    /// Interaction logic for BaseTypeListErrorView.xaml
    /// </summary>
    public partial class BaseTypeListErrorView
    {
        #region DependencyProperties

        /// <summary>
        /// Registered without metadata, so the command is null until something sets or binds it.
        /// </summary>
        public static readonly DependencyProperty FilterButtonCommandProperty = DependencyProperty.Register(nameof(FilterButtonCommand), typeof (System.Windows.Input.ICommand), typeof (BaseTypeListErrorView));

        #endregion

        #region RoutedEvents

        /// <summary>
        /// Bubble routing sends the event from this view up through its ancestors until a handler
        /// marks it handled.
        /// </summary>
        public static readonly RoutedEvent FilterButtonClickEvent = EventManager.RegisterRoutedEvent(nameof(FilterButtonClick), RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (BaseTypeListErrorView));

        public event RoutedEventHandler FilterButtonClick
        {
            add
            {
                AddHandler(FilterButtonClickEvent, value);
            }
            remove
            {
                RemoveHandler(FilterButtonClickEvent, value);
            }
        }

        #endregion
        public System.Windows.Input.ICommand FilterButtonCommand
        {
            get { return (System.Windows.Input.ICommand) GetValue(FilterButtonCommandProperty); }
            set { SetValue(FilterButtonCommandProperty, value); }
        }

        public BaseTypeListErrorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raises the view's own event, not the button's, so listeners see this view as the source.
        /// </summary>
        private void FilterButton_OnClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(FilterButtonClickEvent));
        }
    }
}
