using System.Windows.Controls;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Views;

/// <summary>
///     Interaction logic for PreviewDeviceView.xaml
/// </summary>
public partial class PreviewDeviceView
{
    /// <summary>
    /// The base class comes from the XAML root element, which is a UserControl.
    /// </summary>
    public PreviewDeviceView()
    {
        // ExpanderSettings stays null until this call has run.
        InitializeComponent();
    }
}
