using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit;

/// <inheritdoc cref="UserControl"/>
/// <summary>
///     The view used to display control unit details
/// </summary>
public partial class ControlUnitConfiguration : UserControl
{
    /// <summary>
    /// Loads the XAML-defined layout; no other setup happens here.
    /// </summary>
    public ControlUnitConfiguration()
    {
        InitializeComponent();
    }

}
