/*
 * Code-behind that exposes the expander of the selected base type view through IExpandableView:
 * IsExpanded reads and writes the expander directly, and IsExpandedChanged is raised on both
 * expand and collapse. A GridWidth dependency property is also declared, with WPF's default of 0.0
 * because no metadata is given.
 */
namespace Desktop.Motor.UI.Frontend.LinearMotor.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Desktop.Common.UI.Frontend.Views;

    /// <summary>
    /// Interaction logic for LinearMotorSelectedBaseTypeView.xaml
    /// </summary>
    public partial class LinearMotorSelectedBaseTypeView : UserControl, IExpandableView
    {
        /// <summary>
        /// The grid width dependency property.
        /// </summary>
        public static readonly DependencyProperty GridWidthProperty = DependencyProperty.Register(
            "GridWidth", typeof(double), typeof(LinearMotorSelectedBaseTypeView));

        /// <summary>
        /// Constructor.
        /// </summary>
        public LinearMotorSelectedBaseTypeView()
        {
            InitializeComponent();

            // Handlers are attached on Loaded and removed on Unloaded, so a view loaded more than
            // once keeps only one subscription at a time.
            Loaded += delegate (object view, RoutedEventArgs viewArgs)
            {
                // Cannot use TheExpander-Binding to transport e.NewValue via
                // EventSetter to local EventHandler.
                TheExpander.Expanded +=
                    new RoutedEventHandler(TheExpander_IsExpandedChanged);
                // Expanded and Collapsed share one handler, so listeners are not told which way it
                // changed and must read IsExpanded.
                TheExpander.Collapsed +=
                    new RoutedEventHandler(TheExpander_IsExpandedChanged);
            };
            Unloaded += delegate (object view, RoutedEventArgs viewArgs)
            {
                // Removal works with a new delegate instance because delegates with the same
                // target and method compare equal.
                TheExpander.Expanded -=
                    new RoutedEventHandler(TheExpander_IsExpandedChanged);
                TheExpander.Collapsed -=
                    new RoutedEventHandler(TheExpander_IsExpandedChanged);
            };
        }

        /// <summary>
        /// IExpandableView expander changed event.
        /// </summary>
        public event EventHandler IsExpandedChanged;

        private void TheExpander_IsExpandedChanged(object sender, RoutedEventArgs e)
        {
            // Sends EventArgs.Empty; the new state is taken from IsExpanded.
            IsExpandedChanged?.Invoke(this, EventArgs.Empty);
        }

        #region IExpandableView Members

        /// <summary>
        /// Property for Expander IsExpanded
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return TheExpander.IsExpanded;
            }
            set
            {
                TheExpander.IsExpanded = value;
            }
        }

        #endregion
        
        /// <summary>
        /// The grid width.
        /// </summary>
        public double GridWidth
        {
            get
            {
                // The cast cannot fail, because the property is registered with type double.
                return (double)GetValue(GridWidthProperty);
            }
            set
            {
                SetValue(GridWidthProperty, value);
            }
        }
    }
}
