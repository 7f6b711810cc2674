using System.Windows.Controls;

namespace Cyravex.SelectionTool.MainUIModule.View;

/// <summary>
///     Interaction logic for StatusView.xaml
/// </summary>
public partial class StatusView : UserControl
{
    /// <summary>
    /// InitializeComponent loads the XAML markup, so it must stay the constructor's first call
    /// before touching elements.
    /// </summary>
    public StatusView() { InitializeComponent(); }
}
