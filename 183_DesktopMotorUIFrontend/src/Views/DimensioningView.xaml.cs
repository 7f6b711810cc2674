/*
 * Builds the dimensioning screen. Once it is loaded, it gives the base-type list's
 * improve-view-space button the three expandable panels that the button should manage.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Views;
using Desktop.Motor.UI.Frontend.Common.Views;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.Views
{
    public partial class DimensioningView : NavigatableView
    {
        public DimensioningView()
        {
            this.InitializeComponent();

            this.Loaded += (view, viewArgs) =>
            {
                var window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Closing += (sender, e) =>
                    {
                    };
                }

                // The panels are handed over on Loaded, after InitializeComponent has created the
                // named children. They go in this order: requirements, dimensioning specs,
                // selected base type.
                this.TheBaseTypeListView.TheImproveViewSpaceButton.InitializeViews(new List<IExpandableView>() { this.TheMotorRequirementsView, this.TheDimSpecsView, this.TheSelectedBaseTypeView});
            };
        }
    }
}
