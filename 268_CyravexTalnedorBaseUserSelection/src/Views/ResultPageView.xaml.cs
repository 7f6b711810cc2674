using System.Windows.Controls;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Views;

/// <summary>
/// Interaction logic for ResultPageView.xaml
/// </summary>
public partial class ResultPageView : UserControl
{
    public ResultPageView()
    {
        // WarningsViewer and BaseScrollViewer are assigned only by this call.
        InitializeComponent();
    }
}
