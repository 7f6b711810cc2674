using System.Windows.Controls;

namespace Desktop.Multiaxis.UI.Frontend.Views;

/// <summary>
/// Interaction logic for MultiAxisPopupView.xaml
/// </summary>
public partial class MultiAxisPopupView : UserControl
{
    public MultiAxisPopupView()
    {
        // Both radio buttons exist only after this loads the XAML.
        InitializeComponent();
    }
}
