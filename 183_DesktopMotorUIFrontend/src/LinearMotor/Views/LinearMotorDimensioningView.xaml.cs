/*
 * Code-behind for the linear motor dimensioning view. When the view loads, it registers the
 * requirements, dimension specs and selected base type expander views with the improve-view-space
 * button inside the base type list view.
 */
namespace Desktop.Motor.UI.Frontend.LinearMotor.Views
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Desktop.Common.UI.Frontend;
    using Desktop.Common.UI.Frontend.Views;
    using Desktop.Motor.UI.Frontend.Common.Views;
    using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
    using System.Collections.Generic;

    /// <summary>
    /// View for linear motor dimensioning
    /// </summary>
    public partial class LinearMotorDimensioningView : NavigatableView
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public LinearMotorDimensioningView()
        {
            InitializeComponent();

            // The registration runs on every Loaded event, so a view that is unloaded and loaded
            // again calls InitializeViews again with the same three views.
            Loaded += delegate (object view, RoutedEventArgs viewArgs)
            {
                var window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Closing += delegate (object sender, CancelEventArgs e)
                    {
                    };
                }

                //Initialize ExpanderViews for ImproveViewSpaceButton
                TheBaseTypeListView.TheImproveViewSpaceButton.InitializeViews(new List<IExpandableView>{
                    TheMotorRequirementsView,
                    TheDimSpecsView,
                    TheSelectedBaseTypeView
                });
            };
        }
    }
}
