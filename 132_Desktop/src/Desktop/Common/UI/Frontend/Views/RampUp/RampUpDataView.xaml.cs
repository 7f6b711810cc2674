using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend.Views.RampUp;

/// <summary>
/// Interaction logic for RampUpDataView.xaml
/// </summary>
public partial class RampUpDataView : UserControl
{
    public RampUpDataView()
    {
        // InitializeComponent loads the XAML layout; nothing declared in markup exists before this
        // call.
        InitializeComponent();
    }
}
