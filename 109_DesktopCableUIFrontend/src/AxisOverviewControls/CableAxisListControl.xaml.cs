using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.AxisOverviewControls;
/// <summary>
/// Derived ItemsControl for displaying cable configurations
/// </summary>
public partial class CableAxisListControl : ItemsControl
{
    #region ctor

    /// <summary>
    /// Default ctor
    /// </summary>
    public CableAxisListControl()
    {
        // Loads the XAML part, which declares no items or templates, so content must come from the
        // caller.
        InitializeComponent();
    }

    #endregion
}
