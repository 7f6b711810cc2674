namespace Desktop.Motor.UI.Frontend.Views;

/// <summary>
///     Interaction logic for OptionsView.xaml
/// </summary>
/// <seealso cref="UserControl" />
/// <seealso cref="IComponentConnector" />
public partial class OptionsView
{
    public OptionsView()
        : base()
    {
        // Loads the XAML part of this partial class, which supplies the UserControl base.
        InitializeComponent();
    }
}
