/*
 * Wraps an expander as an expandable panel. IsExpanded reads and writes the expander directly, and
 * the expander's Expanded and Collapsed events both come out as one IsExpandedChanged event, with
 * this view as sender. The view subscribes on Loaded and unsubscribes on Unloaded, and it also
 * exposes a bindable GridWidth value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.Views;

namespace Desktop.Motor.UI.Frontend.Views
{
    public partial class SelectedBaseTypeView : UserControl, IExpandableView
    {
        public SelectedBaseTypeView()
        {
            this.InitializeComponent();

            this.Loaded += (view, viewArgs) =>
            {
                TheExpander.Expanded += new RoutedEventHandler(this.TheExpander_IsExpandedChanged);
                TheExpander.Collapsed += new RoutedEventHandler(this.TheExpander_IsExpandedChanged);
            };

            this.Unloaded += (view, viewArgs) =>
            {
                // Removal works even though a new delegate is built, because delegates for the
                // same method on the same target compare equal. Unsubscribing here stops a later
                // Loaded from adding a second handler.
                TheExpander.Expanded -= new RoutedEventHandler(this.TheExpander_IsExpandedChanged);
                TheExpander.Collapsed -= new RoutedEventHandler(this.TheExpander_IsExpandedChanged);
            };
        }

        private void TheExpander_IsExpandedChanged(object sender, RoutedEventArgs e)
        {
            IsExpandedChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool IsExpanded
        {
            get
            {
                return this.TheExpander.IsExpanded;
            }

            set
            {
                this.TheExpander.IsExpanded = value;
            }
        }

        public event EventHandler IsExpandedChanged;

        public double GridWidth
        {
            get { return (double)GetValue(GridWidthProperty); }
            set { SetValue(GridWidthProperty, value); }
        }

        public static readonly DependencyProperty GridWidthProperty =
            DependencyProperty.Register("GridWidth", typeof(double), typeof(SelectedBaseTypeView));

    }
}
