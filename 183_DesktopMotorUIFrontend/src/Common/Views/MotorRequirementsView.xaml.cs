using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.Views;

namespace Desktop.Motor.UI.Frontend.Common.Views
{
    public partial class MotorRequirementsView : UserControl, IExpandableView
    {
        /// <summary>
        /// Expander handlers are attached on Loaded and detached on Unloaded, so reloading the view
        /// never leaves a duplicate subscription.
        /// </summary>
        public MotorRequirementsView()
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

        /// <summary>
        /// Expanding and collapsing both raise IsExpandedChanged with empty args; listeners query
        /// IsExpanded for the current state.
        /// </summary>
        private void TheExpander_IsExpandedChanged(object sender, RoutedEventArgs e)
        {
            this.IsExpandedChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool IsExpanded
        {
            get => TheExpander.IsExpanded;
            set => TheExpander.IsExpanded = value;
        }

        public event EventHandler IsExpandedChanged;
    }
}
