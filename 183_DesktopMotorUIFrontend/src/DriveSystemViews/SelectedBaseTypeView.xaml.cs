/*
 * Wraps an expander as an IExpandableView: IsExpanded reads and writes the expander directly, and
 * its Expanded and Collapsed events are forwarded as IsExpandedChanged with this view as sender.
 * The forwarding handlers are attached on Loaded and removed on Unloaded, so a view loaded again
 * does not raise the event twice.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.Views;

namespace Desktop.Motor.UI.Frontend.DriveSystemViews
{
    /// <summary>
    /// Defines in expandable view a selected basetype and defines the gridwidth.
    /// </summary>
    public partial class SelectedBaseTypeView :UserControl, IExpandableView
    {
        public SelectedBaseTypeView()
        {
            InitializeComponent();
			Loaded += (view, viewArgs) =>
			{
                TheExpander.Expanded += TheExpander_IsExpandedChanged;
                TheExpander.Collapsed += TheExpander_IsExpandedChanged;
            };
			Unloaded += (view, viewArgs) =>
			{
				TheExpander.Expanded -= TheExpander_IsExpandedChanged;
                TheExpander.Collapsed -= TheExpander_IsExpandedChanged;
            };
		}

		private void TheExpander_IsExpandedChanged(object sender, RoutedEventArgs e)
		{
            IsExpandedChanged?.Invoke(this, EventArgs.Empty);
        }


        public bool IsExpanded
		{
			get => TheExpander.IsExpanded; 
			// Setting a different value makes the expander fire Expanded or Collapsed, so
			// IsExpandedChanged is raised while the view is loaded.
			set => TheExpander.IsExpanded = value;
		}

        public event EventHandler IsExpandedChanged;

        /// <summary>
        /// Registered without metadata, so GridWidth is 0.0 until a binding or setter assigns it.
        /// </summary>
        public static readonly DependencyProperty GridWidthProperty = DependencyProperty.Register("GridWidth", typeof(double), typeof(SelectedBaseTypeView));
        public double GridWidth
        {
            get { return (double)GetValue(GridWidthProperty); }
            set { SetValue(GridWidthProperty, value); }
        }
    }
}
