using Desktop.Common.UI.Frontend;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit;

/// <inheritdoc cref="NavigatableView" />
/// <summary>
///     Interaction logic for DimensioningView.xaml
/// </summary>
public partial class DimensioningView : NavigatableView
{
    /// <summary>
    /// Loads the XAML layout; navigation support comes from NavigatableView.
    /// </summary>
    public DimensioningView()
    {
        InitializeComponent();
    }
}
