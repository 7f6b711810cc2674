using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.Views;
using Desktop.Motor.UI.Frontend.Common.Views;

namespace Desktop.Motor.UI.Frontend.Common.Views
{
    public partial class DimSpecsView : UserControl, IExpandableView
    {
        /// <summary>
        /// Wraps the Expander so the owner can read, set and observe the expanded state through
        /// IExpandableView.
        /// </summary>
        public DimSpecsView()
        {
            InitializeComponent();
            // Expander handlers are attached on Loaded and detached on Unloaded, so a view that is
            // loaded again gets one subscription, not two.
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
        /// Expanding and collapsing both raise the same parameterless event; listeners read
        /// IsExpanded to learn the new state.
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
