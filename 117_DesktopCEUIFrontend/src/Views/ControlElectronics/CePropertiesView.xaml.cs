using Desktop.Common.UI.Frontend;

namespace Desktop.CE.UI.Frontend.Views.ControlElectronics;

/// <inheritdoc cref="NavigatableView" />
/// <summary>
///     Interaction logic for CePropertiesView.xaml
///     The view used to display the ce properties
/// </summary>
public partial class CePropertiesView : NavigatableView
{
    /// <summary>
    /// Loads the XAML layout; navigation support comes from NavigatableView.
    /// </summary>
    public CePropertiesView()
    {
        InitializeComponent();
    }

}
