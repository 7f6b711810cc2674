/*
 * The dimensioning screen, which once loaded gives the list view's space button the requirements,
 * dimension specs and selected base type views so it can expand them.
 */
using System.Collections.Generic;
using System.Windows;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Views;

namespace Desktop.Motor.UI.Frontend.GearViews;

/// <summary>
/// Interaction logic for DimensioningView.xaml.
/// </summary>
public partial class DimensioningView : NavigatableView
{
    public DimensioningView()
    {
        InitializeComponent();

        Loaded += (_, _) =>
        {
            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.Closing += (_, _) => { };
            }

            // This runs on every Loaded event, so reloading the screen hands the list to the
            // button again.
            TheBaseTypeListView.TheImproveViewSpaceButton.InitializeViews(new List<IExpandableView>
                { TheMotorRequirementsView, TheDimSpecsView, TheSelectedBaseTypeView });
        };
    }
}
