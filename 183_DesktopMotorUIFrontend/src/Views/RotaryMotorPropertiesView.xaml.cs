using Desktop.Common.UI.Frontend;

namespace Desktop.Motor.UI.Frontend.Views;

/// <summary>
///     Interaction logic for RotaryMotorPropertiesView.xaml
/// </summary>
/// <seealso cref="NavigatableView" />
/// <seealso cref="IComponentConnector" />
public partial class RotaryMotorPropertiesView : NavigatableView
{
    #region Constructor

    public RotaryMotorPropertiesView()
        : base()
    {
        // Builds the XAML content after the NavigatableView base has been constructed.
        InitializeComponent();
    }

    #endregion Constructor
}
