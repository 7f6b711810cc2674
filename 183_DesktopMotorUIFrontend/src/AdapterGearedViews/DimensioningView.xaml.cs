/*
 * Code-behind for the dimensioning page. Once loaded, it hands its requirements, specs and
 * selected-base-type views to the base type list's view-space button, which later expands them on
 * selection.
 */
using System.Windows;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Views;
using Desktop.Motor.UI.Frontend.Common.Views;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViews;

/// <summary>
/// Interaction logic for DimensioningView.xaml
/// </summary>
public partial class DimensioningView : NavigatableView
{
    public DimensioningView()
    {
        InitializeComponent();
        Loaded += (view, viewArgs) =>
        {
            Window window = Window.GetWindow(this);
            if (window is not null)
                window.Closing += (sender, e) => { };

            // Done in Loaded so the named child views exist and the button's views are registered
            // before any selection.
            TheBaseTypeListView.TheImproveViewSpaceButton.InitializeViews(
                [TheMotorRequirementsView, TheDimSpecsView, TheSelectedBaseTypeView]);
        };
    }
}
