using Desktop.Common.UI.Frontend;

namespace Desktop.DCLink.UI.Frontend.Views.DcLink24V;

/// <summary>
/// Interaction logic for DcLink24VView.xaml
/// </summary>
public partial class DcLink24VView : NavigatableView
{
    public DcLink24VView()
    {
        // Loads the XAML tree; named elements stay null until this runs.
        InitializeComponent();
    }
}
