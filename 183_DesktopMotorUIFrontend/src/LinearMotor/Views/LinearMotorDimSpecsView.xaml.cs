namespace Desktop.Motor.UI.Frontend.LinearMotor.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Desktop.Common.UI.Frontend.Views;

    /// <summary>
    /// View for edit line of motor specifications in motor dimensioning mask.
    /// </summary>
    public partial class LinearMotorDimSpecsView : UserControl, IExpandableView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public LinearMotorDimSpecsView()
        {
            InitializeComponent();
            // Handlers are attached on Loaded and detached on Unloaded so each load and unload
            // pair leaves the subscription count unchanged.
            Loaded += delegate (object view, RoutedEventArgs viewArgs)
            {
                // Cannot use TheExpander-Binding to transport e.NewValue via
                // EventSetter to local EventHandler.
                TheExpander.Expanded +=
                    new RoutedEventHandler(TheExpander_IsExpandedChanged);
                TheExpander.Collapsed +=
                    new RoutedEventHandler(TheExpander_IsExpandedChanged);
            };
            Unloaded += delegate (object view, RoutedEventArgs viewArgs)
            {
                // Removing a freshly created delegate works because delegates for the same method
                // and target compare equal.
                TheExpander.Expanded -=
                    new RoutedEventHandler(TheExpander_IsExpandedChanged);
                TheExpander.Collapsed -=
                    new RoutedEventHandler(TheExpander_IsExpandedChanged);
            };
        }

        /// <summary>
        /// Expanded and Collapsed both raise the same event without the new state. Subscribers read
        /// IsExpanded to learn it.
        /// </summary>
        private void TheExpander_IsExpandedChanged(
            object sender, RoutedEventArgs e)
        {
            if (IsExpandedChanged != null)
            {
                IsExpandedChanged(this, EventArgs.Empty);
            }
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
                // A changed value makes the expander raise Expanded or Collapsed, so
                // IsExpandedChanged follows from this setter too.
                TheExpander.IsExpanded = value;
            }
        }

        /// <summary>
        /// Event for Expander IsExpanded Property changed event.
        /// </summary>
        public event EventHandler IsExpandedChanged;

        #endregion
    }
}
