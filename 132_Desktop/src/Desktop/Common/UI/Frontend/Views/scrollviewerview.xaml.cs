using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend.Views;

/// <summary>
/// Implements a predefined <see cref="ScrollViewer"/>.
/// </summary>
public partial class ScrollViewerView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ScrollViewerView"/> class.
    /// </summary>
    public ScrollViewerView()
    {
        // Loads the XAML part, so the root element is the ScrollViewer declared in markup with its
        // default settings.
        InitializeComponent();
    }
}
