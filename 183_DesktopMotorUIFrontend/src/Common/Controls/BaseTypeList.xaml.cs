/*
 * A ListView subclass with a bindable item width and command, which turns clicks reaching its
 * click handler into a bubbling FilterButtonClick routed event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Desktop.Motor.UI.Frontend.Common.Controls
{
    public partial class BaseTypeList : ListView
    {
        /// <summary>
        /// No default metadata is given, so ItemWidth reads as 0.0 until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register(nameof(ItemWidth), typeof(double), typeof(BaseTypeList));
        public static readonly DependencyProperty FilterButtonCommandProperty = DependencyProperty.Register(nameof(FilterButtonCommand), typeof(ICommand), typeof(BaseTypeList));

        /// <summary>
        /// Bubble routing sends the event from this list up through its ancestors, so a parent can
        /// handle it without a reference to the list.
        /// </summary>
        public static readonly RoutedEvent FilterButtonClickEvent = EventManager.RegisterRoutedEvent("FilterButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BaseTypeList));

        /// <summary>
        /// Handlers are stored by the routed event system rather than a field.
        /// </summary>
        public event RoutedEventHandler FilterButtonClick
        {
            add { AddHandler(FilterButtonClickEvent, value); }
            remove { RemoveHandler(FilterButtonClickEvent, value); }
        }

        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        public ICommand FilterButtonCommand
        {
            get { return (ICommand)GetValue(FilterButtonCommandProperty); }
            set { SetValue(FilterButtonCommandProperty, value); }
        }

        public BaseTypeList()
        {
            InitializeComponent();
        }
        
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // The click is re-raised as this control's own event; FilterButtonCommand is not
            // executed here.
            RaiseEvent(new RoutedEventArgs(FilterButtonClickEvent));
        }
    }
}
