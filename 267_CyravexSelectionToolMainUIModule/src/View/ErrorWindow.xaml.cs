using System.Windows;

namespace Cyravex.SelectionTool.MainUIModule.View;

/// <summary>
///     Interaktionslogik für ErrorWindow.xaml
/// </summary>
public partial class ErrorWindow
{
    /// <summary>
    /// InitializeComponent loads the compiled XAML and must run before any named element of this
    /// window is accessed.
    /// </summary>
    public ErrorWindow() { InitializeComponent(); }
}
