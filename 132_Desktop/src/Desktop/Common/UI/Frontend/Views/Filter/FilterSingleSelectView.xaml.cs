/*
 * WPF user control whose elements and bindings all live in its XAML, with no extra logic here.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.ViewModels.Filter;

namespace Desktop.Common.UI.Frontend.Views.Filter;

/// <summary>
///     Interaction logic for FilterSingleSelectView.xaml
/// </summary>
[SuppressMessage("Style", "IDE0060:Nicht verwendete Parameter entfernen", Justification = "Must match EventHandler.")]
public partial class FilterSingleSelectView : UserControl
{
    public FilterSingleSelectView()
    {
        // This call loads the compiled XAML into the control; without it the control would render
        // empty.
        InitializeComponent();
    }
}
