/*
 * WPF user control with no behavior in code: everything it shows and binds is declared in its
 * XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.ViewModels;

namespace Desktop.Common.UI.Frontend.Views.Filter;

/// <summary>
///     Interaction logic for FilterRangeView.xaml
/// </summary>
[SuppressMessage("Style", "IDE0060:Nicht verwendete Parameter entfernen", Justification = "Must match EventHandler.")]
public partial class FilterRangeView : UserControl
{
    public FilterRangeView()
    {
        // Any code that touches named XAML elements must come after this call, because those
        // elements do not exist before it.
        InitializeComponent();
    }
}
