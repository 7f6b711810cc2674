using Desktop.Common.UI.Frontend;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit;

/// <inheritdoc cref="NavigatableView" />
/// <summary>
///     Interaction logic for CuPropertiesView.xaml
///     The view used to display the CU properties
/// </summary>
public partial class CuPropertiesView : NavigatableView
{
    /// <summary>
    /// Loads the XAML layout; navigation behaviour comes from the NavigatableView base class.
    /// </summary>
    public CuPropertiesView()
    {
        InitializeComponent();
    }
}
