using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend.Views.RampUp;

/// <summary>
/// Interaction logic for RampUpInputDataView.xaml
/// </summary>
public partial class RampUpInputDataView : UserControl
{
    public RampUpInputDataView()
    {
        // InitializeComponent loads the input view's XAML; named elements and bindings exist only
        // after it returns.
        InitializeComponent();
    }
}
